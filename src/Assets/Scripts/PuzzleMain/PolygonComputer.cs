/*
 * A puzzle terminal that shows the mesh for its current side count and, on interaction, passes its
 * number to every linked interactive object. The first interaction of the computer numbered 1 also
 * enables the collider at child 2's child 1, only once.
 */
using UnityEngine;

public class PolygonComputer : Trigger
{
    public int currentPolygon;
    MeshFilter polygonShape;
    public int number;
    private Collider m_Collider;
    bool isok = true;

    override protected void Start()
    {
        base.Start();
        // The shape display is the second child (index 1).
        polygonShape = transform.GetChild(1).GetComponent<MeshFilter>();
    }
    
    public void SetPolygon(int polygon)
    {
        currentPolygon = polygon;
        // Side counts map to shapes index count-3, e.g. 3 gives shapes[0] and 9 gives shapes[6]; a
        // null entry leaves the current mesh in place.
        Mesh mesh = PolygonPuzzle.Instance().shapes[currentPolygon - 3];
        // SetPolygon can be called from PolygonPuzzle.Start before this object's own Start, so the
        // filter is looked up here too.
        if (polygonShape == null)
        {
            polygonShape = transform.GetChild(1).GetComponent<MeshFilter>();
        }
        if (mesh != null)
        {
            polygonShape.mesh = mesh;
        }
    }

    public override void Interact(int x)
    {
        if (isok == true)
            if (number == 1)
            {
                m_Collider = transform.GetChild(2).GetChild(1).GetComponent<Collider>();
                m_Collider.enabled = true;
                isok = false;
            }
        
        // PolygonPuzzle.Interact uses the passed number as an index into its computers array.
        for (int i = 0; i < interactives.Count; i++)
            interactives[i].Interact(number);
    }
}
