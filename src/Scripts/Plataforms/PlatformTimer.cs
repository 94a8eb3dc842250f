/*
 * Base class for countdown platforms. While active is set, currentActiveTime counts down from time
 * and then calls Active. While it is clear, currentDeactiveTime counts down and then calls
 * Deactive. A player entering the trigger while ready starts the active phase.
 */
using UnityEngine;

public class PlatformTimer : MonoBehaviour {
    public float time;
    private float currentActiveTime;
    private float currentDeactiveTime;

    public bool active;
    protected bool ready = true;
	private void Start () {
        currentActiveTime = time;
	}
	
	protected virtual void Update () {
        if (active)
        {
            currentActiveTime -= Time.deltaTime;
            // The countdown is not refilled here, so Active runs every frame until active is
            // cleared. Example: with time 2, Active first runs about 2 seconds after Activate.
            if (currentActiveTime <= 0)
            {
                currentDeactiveTime = time;
                Active();
            }
        }
        else
        {
            currentDeactiveTime -= Time.deltaTime;
            // This starts at zero, so Deactive fires on the first inactive frame. After an active
            // phase it waits the full time that the active branch reloaded.
            if(currentDeactiveTime <= 0)
            {
                Deactive();
                currentActiveTime = time;
            }
        }
    }

    protected virtual void Active()
    {

    }
    protected virtual void Deactive()
    {

    }

    public void Activate()
    {
        active = true;
        ready = false;
    }

    public void Deactivate()
    {
        active = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Player" && ready)
        {
            Activate();
        }
    }

    void OnTriggerExit(Collider other)
    {
    }
}
