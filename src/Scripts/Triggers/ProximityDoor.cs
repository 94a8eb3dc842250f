/*
 * Opens the door animation while a player with an enabled PlayerController stays in the trigger,
 * and closes it when that player leaves. Nothing happens while this component is disabled, which
 * is how LampPuzzle keeps its door shut.
 */
using UnityEngine;

public class ProximityDoor : MonoBehaviour {
    
    private Animator ani;


    AudioSource m_Door_Sound;

    // Use this for initialization
    void Start () {
        ani = GetComponent<Animator>();
        m_Door_Sound = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    private void OnTriggerStay(Collider col)
    {
        if (this.enabled && col.gameObject.tag == "Player" && col.gameObject.GetComponent<PlayerController>().enabled)
        {
            // OnTriggerStay runs on every physics step, so the sound plays only on the step where
            // isOpen changes from false to true.
            if (!ani.GetBool("isOpen"))
            {
                m_Door_Sound.Play();
            }
            ani.SetBool("isOpen", true);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if(this.enabled && col.gameObject.tag == "Player" && col.gameObject.GetComponent<PlayerController>().enabled)
        {
            ani.SetBool("isOpen", false);
        }
    }
}
