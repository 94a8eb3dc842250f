/*
 * Rotates the object every frame by speed degrees per second around its local axis chosen by
 * axis123xyz: 1 is x, 2 is y, 3 is z, and any other value leaves it still.
 */
using UnityEngine;

public class Spin : MonoBehaviour
{

    public float speed;

	// Use this for initialization
	void Start ()
    {
		
	}

    // Update is called once per frame
    public int axis123xyz;
    void Update()
    {
          if (axis123xyz == 1)
        {
            // Scaling by deltaTime keeps the rate frame-independent, e.g. speed 90 at 60 fps turns
            // 1.5 degrees per frame.
            transform.Rotate(new Vector3(speed * Time.deltaTime, 0, 0));


        }
        if (axis123xyz == 2)
        {
            transform.Rotate(new Vector3(0, speed * Time.deltaTime, 0));

        }
        if (axis123xyz == 3)
        {
            transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));

        }
    }
}
