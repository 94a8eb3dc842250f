/*
 * Pairs teleport pads that share an ID but differ in type. A Player stepping on an active pad
 * starts an activationTime countdown, and leaving the pad cancels it. When the countdown ends, the
 * Player is moved onto the partner pad, and the partner is deactivated with an infinite timer so
 * it cannot send them straight back. Leaving the partner's trigger re-enables it.
 */
using UnityEngine;

public class TelePad : MonoBehaviour
{
    public int ID;
    public int type;
    public bool isActive;
    public float activationTime;
    bool activation;
    float activationTimePast;
    GameObject player;
    TelePad target;

	// Use this for initialization
	void Start ()
    {
        isActive = true;
        activation = false;
        TelePad[] pad = FindObjectsOfType<TelePad>();
        foreach (TelePad telepad in pad)
        {
            // With several matches, the last one found becomes the partner.
            if (telepad.type != this.type && telepad.ID == this.ID )
            {
                target = telepad;
            }
        }
	}
	
    public void Restart()
    {
        isActive = true;
        player = null;
    }

	// Update is called once per frame
	void Update ()
    {
        // The timer keeps falling while idle; only entering an active pad resets it.
        activationTimePast -= Time.deltaTime;
        if(!isActive && activationTimePast <= 0)
        {
            isActive = true;
            target.isActive = false;
            target.activationTimePast = float.PositiveInfinity; // the pad the player arrives on waits for them to step off
            // The partner's OnTriggerEnter still records the player, but because it is inactive it
            // starts no countdown.
            player.transform.position = target.transform.position;
            Restart();
        }
	}

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            player = col.gameObject;
            if (isActive)
            {
                // Re-entering during a countdown does not restart it.
                isActive = false;
                activationTimePast = activationTime;
            }
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Re-activating here cancels a pending teleport, since Update only fires while
            // isActive is false.
            player = null;
            isActive = true;
        }
    }
}
