/*
 * Central UI helper. It finds the panel tagged LibrasPanel and hides it on Start. It shows or
 * hides that panel only when showLibras is set and the panel was found. It also toggles the
 * coordinate label that a ClampCoordinates component exposes under a target object.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public GameObject adaChar;

    public float health;
    public float maxHealth;
    public GameObject librasPanel;
    public bool showLibras;

    [SerializeField]
    private GameObject[] lifeBar;

    public GameObject unitFrame;
    private int playerID;

    public float coordX;
    public float coordY;
    public bool showCoordinates;

    private void Start()
    {
        // FindGameObjectWithTag returns only active objects, so the panel must be active at load.
        // After being hidden it stays reachable through this reference.
        librasPanel = GameObject.FindGameObjectWithTag("LibrasPanel");
        if (librasPanel != null)
        {
            librasPanel.SetActive(false);
        }
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// GetComponentInChildren searches the target and its children and needs a ClampCoordinates
    /// there; it is called twice, once for the log and once for the change.
    /// </summary>
    public void ShowCoordinates(GameObject targetGameObject)
    {
        Debug.Log(targetGameObject.GetComponentInChildren<ClampCoordinates>().coordinatesLabel);
        targetGameObject.GetComponentInChildren<ClampCoordinates>().coordinatesLabel.SetActive(true);
    }

    public void HideCoordinates(GameObject targetGameObject)
    {
        targetGameObject.GetComponentInChildren<ClampCoordinates>().coordinatesLabel.SetActive(false);
    }
    /// <summary>
    /// Only the target is used; the origin object does not affect the result.
    /// </summary>
    public void ShowCoordinates(GameObject originGameObject, GameObject targetGameObject)
    {
        targetGameObject.GetComponentInChildren<ClampCoordinates>().coordinatesLabel.SetActive(true);
    }

    /// <summary>
    /// The object argument does not change the behaviour, which matches the parameterless overload.
    /// </summary>
    public void ShowLibrasPanel(GameObject go)
    {
        if (showLibras && librasPanel != null)
        {
            librasPanel.SetActive(true);
        }
    }

    public void HideLibrasPanel(GameObject go)
    {
        // Hiding is also gated by showLibras, so clearing showLibras while the panel is visible
        // leaves it visible.
        if (showLibras  && librasPanel != null)
        {
            librasPanel.SetActive(false);
        }
    }
    
    public void ShowLibrasPanel()
    {
        if (showLibras && librasPanel != null)
        {
            librasPanel.SetActive(true);
        }
    }

    public void HideLibrasPanel()
    {
        if (showLibras && librasPanel != null)
        {
            librasPanel.SetActive(false);
        }
    }
}
