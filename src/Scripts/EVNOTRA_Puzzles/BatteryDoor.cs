/*
 * Opens the door on the frame after OpenDoor is called: Update sets the Animator's isOpen flag,
 * plays the sound once and then clears the request.
 */
using UnityEngine;

public class BatteryDoor : MonoBehaviour
{
    private Animator ani;
    // Use this for initialization
    void Start()
    {
        ani = GetComponent<Animator>();
        m_Door_Sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update ()
    {
        if (open)
        {
            ani.SetBool("isOpen", true);
            m_Door_Sound.Play();
            open = false;
        }
	}
    bool open = false;
    float destroyTime = 1;
    AudioSource m_Door_Sound;
    public void OpenDoor()
    {
        open = true;
    }
}
