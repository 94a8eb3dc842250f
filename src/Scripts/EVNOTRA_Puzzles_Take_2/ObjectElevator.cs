/*
 * Switches on the Elevator on the same object when interacted with, and does nothing if there is
 * none.
 */
using UnityEngine;

public class ObjectElevator : InteractiveObject
{
    Elevator elevator;
    // Use this for initialization
    void Start()
    {
        elevator = GetComponent<Elevator>();
    }

    public override void Interact(int x)
    {
        if (elevator)
        {
            elevator.active = true;
        }
    }
}
