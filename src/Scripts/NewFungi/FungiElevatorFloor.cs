/*
 * Parents a Player-tagged collider to this floor on entry so it rides the elevator, and starts the
 * parent FungiElevator moving if it has been switched on. On exit it unparents the player and any
 * other Player-tagged children of the floor.
 */
using UnityEngine;

public class FungiElevatorFloor : MonoBehaviour
{
    // Start is called before the first frame update

    private FungiElevator elevator;
    void Start()
    {
        elevator = transform.parent.GetComponent<FungiElevator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            if (elevator.on == true)
            {
                elevator.active = true;
            }

            other.transform.parent = gameObject
                .transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            other.transform.parent = null;

            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child.CompareTag("Player"))
                {
                    child.parent = null;
                }
            }
        }
    }
}
