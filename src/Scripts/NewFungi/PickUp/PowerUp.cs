/*
 * On Player contact, passes type and time to the player's manager as a buff and destroys itself.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{

    public int type;
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.transform.tag == "Player")
        {
            col.gameObject.GetComponent<PlayerController>().manager.SetBuff(type, time);
            Destroy(gameObject);
        }
    }


}
