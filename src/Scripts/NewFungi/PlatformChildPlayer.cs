/*
 * Makes a Player-tagged collider a child of this platform while it is inside the trigger, so it
 * moves with the platform.
 */
using UnityEngine;

public class PlatformChildPlayer : MonoBehaviour
{
	
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void 
        OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            other.transform.parent = gameObject
                .transform;
           
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            other.transform.parent = null;
		
            // After the leaving collider is unparented, any other Player-tagged children are
            // released too, so no player stays attached after an exit.
            for(int i = 0; i < transform.childCount; i++)
            {
				Transform child = transform.GetChild(i);
				if(child.CompareTag("Player"))
				{
					child.parent = null;
				}
			}
        }
    }
}
