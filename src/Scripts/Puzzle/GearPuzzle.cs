using UnityEngine;
using UnityEngine.SceneManagement;

public class GearPuzzle : InteractiveObject
{
    public GearPlacement pointer, SmallGear;
    public ProximityDoor door;

    
    // Start is called before the first frame update
    void Start()
    {
        // The door stays off until the puzzle is solved.
        door.enabled = false;
    }

    public override void Interact(int x)
    {
        // Exact float comparison. Both gears must hold exactly these targets.
        if(pointer.newAngle == 315 && SmallGear.newAngle == 360)
        {
            // Disabling the gears snaps them to their final angles and stops further easing.
            SmallGear.enabled = false;
            pointer.enabled = false;
            door.enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
