// Cartesian plane item

using UnityEngine;

/// <summary>
/// Reports its position in grid cells relative to an origin object.
/// </summary>
public class PlaneItem : InteractiveObject
{
    public float coordX;
    public float coordY;

    private GameObject originCoordinatesObject;

    public Scale planeScale;

    private UIManager uiManager = null;

    // Start is called before the first frame update
    void Start()
    {
        coordX = 0;
        coordY = 0;

        // Until a plane assigns an origin, the item is its own origin, so both coordinates stay 0.
        SetOriginPosition(gameObject);

        // Singleton instantiation if it doesn't exist
        if (!FindObjectOfType<UIManager>())
        {
            uiManager = new GameObject("UIManager").AddComponent<UIManager>();
        }
        else
        {
            uiManager = FindObjectOfType<UIManager>().GetComponent<UIManager>();
        }

        if (gameObject.GetComponent<Collider>() == null)
        {
            // Unity reports trigger events only when one side has a Rigidbody. The added body has
            // gravity off so the item does not fall.
            gameObject.AddComponent<SphereCollider>().isTrigger = true;
        }

        if (gameObject.GetComponent<Rigidbody>() == null)
        {
            gameObject.AddComponent<Rigidbody>().useGravity = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateCoordinates(originCoordinatesObject);
    }

    /// <summary>
    /// With the item 2 world units right of the origin and a scale x of 3, coordX is 6.
    /// </summary>
    protected void UpdateCoordinates(GameObject origin)
    {
        // Modifies object's X coordinate based on plane scale
        coordX = (transform.position.x - origin.transform.position.x) * planeScale.x;

        // Modifies object's Y coordinate based on plane scale
        coordY = (transform.position.y - origin.transform.position.y) * planeScale.y;
    }

    // Choose an origin incidence object between (0, 0) or this object
    public void SetOriginPosition(GameObject origin)
    {
        originCoordinatesObject = origin;
    }
}
