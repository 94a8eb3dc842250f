/*
 * After Destruct is called, counts down destructTime seconds, then disables the BoxCollider and,
 * if a target was passed, calls its PathMovement.Jump(5f).
 */
using UnityEngine;

public class DestructibleFloor : MonoBehaviour
{
    bool destruct;

    public float destructTime = 1;

    GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        destruct = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (destruct && GetComponent<BoxCollider>().enabled)
        {
            // destructTime is consumed in place, so the countdown runs once; disabling the
            // collider ends the outer branch, so Jump fires only once.
            if (destructTime >= 0)
            {
                destructTime -= 1 * Time.deltaTime;
            }
            else
            {
                if (target)
                    target.GetComponent<PathMovement>().Jump(5f);
                GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    public void Destruct()
    {
        Debug.Log("COLLISION!!!!!!!!");
        destruct = true;
    }

    public void Destruct(GameObject objectTarg)
    {
        target = objectTarg;
        destruct = true;
    }
}
