/*
 * Swings this object about x between minAngle and maxAngle in 5-degree steps, one step per Update
 * while not waiting. When currentAngle lands exactly on an end it waits: cdHigh seconds at
 * minAngle or maxAngle, or cdGrounded seconds at minAngle + maxAngle while firing the "Active"
 * trigger. Frames spent moving fire "Desative".
 */
using UnityEngine;

public class PenduloPuzzle : MonoBehaviour
{
    [SerializeField] private float maxAngle = 45f;
    [SerializeField] private float minAngle;
    
    private float currentAngle ;
    private float newAngle;
    private float currentTime;

    private float dtAngle = 5f;
    [SerializeField] private float cdHigh = 1f;
    [SerializeField] private float cdGrounded = 3f;

    private Animator anim;

    private bool wait;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        if(currentAngle == maxAngle + minAngle || currentAngle == maxAngle || currentAngle == minAngle) 
        {
            wait = true;
            
        }

        if(wait)
        {
            if(currentAngle == maxAngle || currentAngle == minAngle)
            {
                currentTime += Time.deltaTime;
                if(currentTime >= cdHigh)
                {
                    wait = false;
                    Rotate();
                }               
            }
            else
            {
                anim.SetTrigger("Active");
                currentTime += Time.deltaTime;
                if(currentTime >=cdGrounded)
                {
                    wait = false;
                    Rotate();
                }
            }

        }
        else
        {
            anim.SetTrigger("Desative");
            Rotate();
        }
    }

    void Rotate()
    {
        // Resetting the timer here makes each wait start from zero.
        currentTime = 0;
        // Example with min 0 and max 45: newAngle climbs 5, 10 … 45, then the step turns to -5 and
        // it falls back to 0, where it turns again.
        if(newAngle <= minAngle)
        {
            dtAngle = Mathf.Abs(dtAngle);
        } 
        else if(newAngle >= maxAngle)
        {
            dtAngle = -Mathf.Abs(dtAngle);
        }
          
        newAngle += dtAngle;

        // A lerp factor of 1 returns newAngle itself.
        currentAngle = Mathf.Lerp(currentAngle, newAngle, 1);

        Vector3 rot = transform.rotation.eulerAngles;
        rot.x = Mathf.Clamp(currentAngle, minAngle, maxAngle);
        rot.y = -90f;
        rot.z = transform.rotation.eulerAngles.z;

        transform.rotation = Quaternion.Euler(rot);
    }
}
