// Cartesian plane

using UnityEngine;

public class CartesianPlane : MonoBehaviour
{
    // Singleton instance
    private UIManager uiManager = null;
    private GameManager gameManager = null;

    [SerializeField]
    private Vector2 tiling = new Vector2(15f, 15f);

    /// <summary>
    /// Coordinate units per world unit, recalculated every frame. Scale is a class, so each
    /// PlaneItem that enters the trigger holds this same instance and sees later updates.
    /// </summary>
    public Scale scale;

    private Material material = null;

    private GameObject origin = null;

    // Start is called before the first frame update
    void Start()
    {
        // Singleton instantiation if it doesn't exist
        if (!FindObjectOfType<UIManager>())
        {
            // Uses an existing UIManager if one is found and creates one otherwise, so that
            // ShowCoordinates and HideCoordinates always have a target.
            uiManager = new GameObject("UIManager").AddComponent<UIManager>();
        }
        else
        {
            uiManager = FindObjectOfType<UIManager>().GetComponent<UIManager>();
        }

        // The first child is taken as the plane's (0, 0) point. If the hierarchy order changes,
        // items measure from the wrong object.
        origin = gameObject.transform.GetChild(0).gameObject;

        // Renderer.material returns this renderer's own material instance, so changing the tiling
        // does not affect other objects that use the same material asset.
        material = GetComponent<MeshRenderer>().material;
        material.mainTextureScale = tiling;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: tiling 15 on a plane with a lossy scale of 30 gives 0.5 coordinate units per
        // world unit.
        scale.x = gameObject.GetComponent<MeshRenderer>().material.mainTextureScale.x / gameObject.GetComponent<Transform>().lossyScale.x;
        scale.y = gameObject.GetComponent<MeshRenderer>().material.mainTextureScale.y / gameObject.GetComponent<Transform>().lossyScale.y;
    }

    protected void OnTriggerEnter(Collider other)
    {
        PlaneItem item = other.gameObject.GetComponent<PlaneItem>();

        if (item != null && other.transform != null)
        {
            // Inside the plane, an item measures from the plane's origin child and uses the
            // plane's shared scale. Before this, PlaneItem.Start had made the item its own origin.
            item.SetOriginPosition(origin);
            item.planeScale = scale;
            uiManager.ShowCoordinates(other.gameObject);

            if (other.transform.CompareTag("Player"))
            {
            }
        }
    }

    protected void OnTriggerExit(Collider other)
    {
        PlaneItem item = other.gameObject.GetComponent<PlaneItem>();

        if (item != null && other.transform != null)
        {
            uiManager.HideCoordinates(other.gameObject);

            if (other.transform.CompareTag("Player"))
            {
            }
        }
    }
}
