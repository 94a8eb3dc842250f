/*
 * On Player contact, plays the pickup clip through PlayClipAtPoint, which outlives this object,
 * then passes type and value to the player's manager and destroys the pickup.
 */
using UnityEngine;

public class PickUp : MonoBehaviour
{
    public int type;
    public int value;


    private AudioSource m_Pickup_Sound = null;
    // Start is called before the first frame update
    void Start()
    {
        m_Pickup_Sound = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.transform.tag == "Player")
        {
            AudioSource.PlayClipAtPoint(m_Pickup_Sound.clip, transform.position);
            col.gameObject.GetComponent<PlayerController>().manager.AddPickUp(type, value);
            Destroy(gameObject);
        }
    }

    
}
