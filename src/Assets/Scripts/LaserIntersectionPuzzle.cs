/*
 * Each frame, finds where the two LaserCannon beams cross with MathHelper.LineIntersect and moves
 * the point marker there, or to x and y of zero when they don't cross. Once the marker is within
 * 0.8 units of the button, both cannons lock onto the button, the button turns green and the door
 * component is enabled. The door is disabled at the start of each frame, so it is only enabled in
 * frames where the condition holds.
 */
using UnityEngine;

public class LaserIntersectionPuzzle : MonoBehaviour
{
    [SerializeField]
    private LaserCannon laser1;
    [SerializeField]
    private LaserCannon laser2;
    [SerializeField]
    private Transform point;
    [SerializeField]
    private Transform button;
    public ProximityDoor door;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        door.enabled = false;
        Vector2 intersection = new Vector2();
        bool check = MathHelper.LineIntersect(laser1.line, laser2.line, out intersection);
        if (check)
        {
            // Only x and y follow the intersection; the marker keeps its own z.
            point.position = new Vector3(intersection.x, intersection.y, point.position.z);
        }
        else
        {
            point.position = new Vector3(0, 0, point.position.z);
        }
        if (Vector3.Distance(point.position, button.position) <= 0.8f)
        {
            // Locking stops both cannons from firing and from retargeting the Player.
            laser1.LockTarget(button);
            laser2.LockTarget(button);
            Material material = button.GetComponent<MeshRenderer>().material;
            material.SetColor("_Color", Color.green);
            PuzzleComplete();
        }
    }

    public void PuzzleComplete()
    {
        door.enabled = true;
    }

    


}
