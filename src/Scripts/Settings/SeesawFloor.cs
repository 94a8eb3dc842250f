/*
 * Starts the parent Elevator when the player enters this trigger, but only while that elevator's
 * on flag is set.
 */
using UnityEngine;

public class SeesawFloor : MonoBehaviour {

    private Elevator elevator;

    void Start()
    {
        elevator = transform.parent.GetComponent<Elevator>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player" && elevator.on)
        {
            elevator.active = true;
        }
    }
}
