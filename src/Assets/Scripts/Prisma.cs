/*
 * Acts as a beam splitter lit by LaserCannonReflect. Start builds two child objects, each with a
 * LineRenderer. While isActive, Update stretches them into green beams fanning up-left and
 * up-right, tints the mesh green, shows its own LineRenderer and calls
 * LaserReflectPuzzle.CompletePuzzle. Otherwise it collapses both beams to zero length and tints
 * the mesh white. isActive is written through SetActive by the cannon on each of its active
 * frames.
 */
using UnityEngine;

public class Prisma : MonoBehaviour
{
    private LineRenderer line1;
    private LineRenderer line2;
    [SerializeField]
    private int size = 9;
    [SerializeField]
    private Material laserMaterial;
    private LaserReflectPuzzle puzzle;
    private Material material;
    public bool isActive;

    // Use this for initialization
    void Start()
    {
        GameObject obj = new GameObject();
        
        obj.transform.SetParent(transform);
        obj.transform.name = "Line1";
        line1 = obj.gameObject.AddComponent(typeof(LineRenderer)) as LineRenderer;
        
       
        obj = new GameObject();
        obj.transform.name = "Line2";
        obj.transform.SetParent(transform);
        line2 = obj.gameObject.AddComponent(typeof(LineRenderer)) as LineRenderer;
        // Initial fan: both beams start at the prism and end size units left or right and size
        // units up, e.g. size 9 ends at (-9, +9) and (+9, +9) from it.
        Vector3[] posLine1 = { transform.position, new Vector3(transform.position.x - size, transform.position.y + size, transform.position.z) };
        Vector3[] posLine2 = { transform.position, new Vector3(transform.position.x + size, transform.position.y + size, transform.position.z) };

        
        line1.SetPositions(posLine1);
        line2.SetPositions(posLine2);
       
        line1.endColor = line1.startColor = Color.green;
        line2.endColor = line2.startColor = Color.green;
        line1.endWidth = line1.startWidth = 0.1f;
        line2.endWidth = line2.startWidth = 0.1f;
        line1.material = line2.material = laserMaterial;
        

        puzzle = GetComponentInParent<LaserReflectPuzzle>();
        material = GetComponent<MeshRenderer>().material;
        // The prism's own LineRenderer stays hidden until it is lit.
        GetComponent<LineRenderer>().enabled = false;
    }

    void Update()
    {
        if (isActive)
        {
            // When lit, the beam ends rise to 1.5*size, e.g. 13.5 units for size 9, higher than
            // the Start layout.
            line1.SetPosition(1, new Vector3(transform.position.x - size, transform.position.y + (size * 1.5f), transform.position.z));
            line2.SetPosition(1, new Vector3(transform.position.x + size, transform.position.y + (size * 1.5f), transform.position.z));
            // This runs on every lit frame, not once.
            puzzle.CompletePuzzle();
            material.SetColor("_Color", Color.green);
            GetComponent<LineRenderer>().enabled = true;
        }
        else
        {
            // Moving the end onto the prism hides the beam without disabling its renderer.
            line1.SetPosition(1, transform.position);
            line2.SetPosition(1, transform.position);
            material.SetColor("_Color", Color.white);
            GetComponent<LineRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// The default of true lets SetActive() switch the prism on.
    /// </summary>
    public void SetActive(bool active = true)
    {
        isActive = active;
    }
}
