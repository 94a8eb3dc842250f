using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts a copy of the label on the canvas over this object and shows its plane coordinates as whole
/// numbers.
/// </summary>
public class ClampCoordinates : MonoBehaviour
{
    //This new text object
    public GameObject coordinatesLabel;

    [SerializeField]
    private GameObject coordinatesText;

    private int currentCharacter = 0;

    float coordXLabel = 0;
    float coordYLabel = 0;

    private Canvas newCanvas = null;

    void Awake()
    {
        // Uses the canvas tagged MainCanvas. A new Canvas is created only when that tag finds
        // nothing.
        GameObject tmp = GameObject.FindGameObjectWithTag("MainCanvas");
        if(tmp)
        {
            newCanvas = tmp.GetComponent<Canvas>();
        }

        // Singleton instantiation if it doesn't exist
        if (newCanvas == null)
        {
            newCanvas = new GameObject().AddComponent<Canvas>();
            newCanvas.gameObject.name = "Canvas";
        }

        // false places the copy relative to the canvas rather than keeping its world position.
        coordinatesLabel = Instantiate(coordinatesText, newCanvas.transform, false);

        // Starts hidden.
        coordinatesLabel.SetActive(false);
    }

    void Update()
    {
        //begin with zero
        currentCharacter = 0;

        //The new position for out label is our object transform.position but converted to WorldToScreenPoint
        Vector3 coordinatesLabelPos = Camera.main.WorldToScreenPoint(transform.position);

        //set the new position
        coordinatesLabel.transform.position = coordinatesLabelPos;

        // Round coordinates
        coordXLabel = Mathf.Round(GetComponentInParent<PlaneItem>().coordX);
        // Needs a PlaneItem on this object or a parent. Mathf.Round sends halves to the even
        // number, so 2.5 shows as 2.
        coordYLabel = Mathf.Round(GetComponentInParent<PlaneItem>().coordY);

        //Set the new text for the object, based on its coordinates
        coordinatesLabel.GetComponent<Text>().text = "(" + coordXLabel + ", " + coordYLabel + ")";
    }
}
