/*
 * A timed platform that drops through its Animator. The timer's Active sets the fall flag, and
 * Update passes it to the animator every frame. RemoveCollider, ActivateCollider and OnFinish
 * switch the solid floor collider, play the parent's fall sound and re-arm the platform.
 */
using UnityEngine;

public class PlatformFall : PlatformTimer {
    private bool fall;
    private Animator animator;
    private BoxCollider floor;

    [SerializeField]
    private bool rotate;

    AudioSource m_PlatformFall_Sound;

    private void Start()
    {
        animator = GetComponent<Animator>();
        if (!rotate)
        {
            transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        // Keeps the last solid BoxCollider as the floor and leaves the trigger colliders for
        // detecting the player.
        foreach (BoxCollider c in GetComponents<BoxCollider>())
        {
            if (!c.isTrigger){
                floor = c;
            }
        }
        m_PlatformFall_Sound = transform.parent.GetComponent<AudioSource>();
    }

    protected override void Update()
    {
        base.Update();
        animator.SetBool("fall", fall);
    }

    protected override void Active()
    {
        fall = true;
        // ready stays false until OnFinish, so a player entering the trigger cannot restart the
        // timer while the platform is falling.
        ready = false;
    }

    protected override void Deactive()
    {
        fall = false;
    }
    
    public void RemoveCollider(){
        floor.enabled = false;
        m_PlatformFall_Sound.Play();
    }
    
    public void ActivateCollider(){
        floor.enabled = true;
    }
    
    public void OnFinish(){
        ready = true;
        Debug.Log("aqui 5");
    }
}
