/*
 * Carries the player on an elevator platform. Entering the floor parents the player to it and, if
 * the elevator is on, activates it and plays the parent's sound. Leaving stops the sound and
 * detaches the player.
 */
using UnityEngine;

public class ElevatorFloor : MonoBehaviour
{
    Elevator elevator;
    private AudioSource m_Elevator_Sound;

    void Start()
    {
        // Expects this floor to be a child of the object that holds both the Elevator and its
        // AudioSource.
        elevator = transform.parent.GetComponent<Elevator>();
        m_Elevator_Sound = transform.parent.GetComponent<AudioSource>();

        if(m_Elevator_Sound)
        {
            m_Elevator_Sound.Stop();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            if(elevator.on)
            {
                elevator.active = true;
                
                if(m_Elevator_Sound)
                {
                    m_Elevator_Sound.Play();
                }
            }

            // Parenting the player to the floor makes it move along with the platform.
            other.transform.parent = gameObject.transform;
            Debug.LogWarning(other.transform.parent);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // The sound stops when any collider exits, not only the player.
        if(m_Elevator_Sound)
        {
            m_Elevator_Sound.Stop();
        }

        if(other.transform.tag == "Player")
        {
            // Detaching restores the player to the scene root, so the platform no longer moves it.
            other.transform.parent = null;
            Debug.LogWarning("Testandooooo");
        }
        // Also detaches any direct child still tagged Player, not just the collider that just
        // exited.
        for(int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i); // Track uma instância do Transform do objeto filho atual.
            if(child.CompareTag("Player"))
            {                
                child.parent = null;
            }                                        
        }      
    }
}
