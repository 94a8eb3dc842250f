/*
 * Controls a plank that tilts about z by dtAngle per interaction, reversing at minAngle and
 * maxAngle. Update eases angle toward newAngle, applies the clamped value to child 0, then moves
 * the two corner text objects (children 3 and 4) to the plank's bounding-box min and max corners.
 * When the tilt is negative, their heights are mirrored around the heights recorded in Start.
 */
using UnityEngine;

public class ObjectPrancha : InteractiveObject
{
	//rotate with the help of a button
	public float angle;
	public float newAngle;
    public float maxAngle = 45;
    public float minAngle = -45;
    public float dtAngle = 5;

	private Transform prancha;

	private GameObject leftCornerText;
    private GameObject rightCornerText;
	private float cordX;
	private float cordY;

	/// <summary>
	/// Heights of the bounding-box corners before any tilt, recorded in Start and used as the
	/// mirror line for the text.
	/// </summary>
	private float initialLeftY;
	private float initialRightY;

	private Vector3 leftBound;
    private Vector3 rightBound;

	void Start () {
        prancha = transform.GetChild(0).GetComponent<Transform>();

        leftCornerText = transform.GetChild(3).gameObject;
        rightCornerText = transform.GetChild(4).gameObject;

        leftBound = transform.GetChild(0).GetComponent<MeshRenderer>().bounds.min;
        rightBound = transform.GetChild(0).GetComponent<MeshRenderer>().bounds.max;

        initialLeftY = leftBound.y;
		initialRightY = rightBound.y;
	}

	void Update () {
		//Rotates the plank

		angle = Mathf.Lerp(angle, newAngle, 0.1f);
		
		Vector3 rot = prancha.rotation.eulerAngles;
		// Only the applied rotation is clamped; angle itself is not.
		rot.z = Mathf.Clamp(angle, minAngle, maxAngle);
		prancha.rotation = Quaternion.Euler(rot);
		
		
		// Renderer bounds are a world-space box, recomputed after rotation, so min and max are box
		// corners rather than points on the plank.
		leftBound = transform.GetChild(0).GetComponent<MeshRenderer>().bounds.min;
		rightBound = transform.GetChild(0).GetComponent<MeshRenderer>().bounds.max;
		//Getting the spawn point relationed to the text mesh
		GameObject parentTransf = GameObject.FindGameObjectWithTag("SpawnerInit");

		cordY = leftBound.y;
		if (angle < 0) {
			// Mirrors around the initial height, e.g. initial 1 and current 0.5 give 1.5.
			cordY=initialLeftY + initialLeftY - leftBound.y;
		}
		leftCornerText.transform.position = new Vector3(leftBound.x, cordY, leftBound.z);

		cordX = leftBound.x - parentTransf.transform.position.x;
		cordY = leftBound.y - parentTransf.transform.position.y;

		if (angle < 0) {
			cordY = initialLeftY + initialLeftY - leftBound.y - parentTransf.transform.position.y;
		}
		

		cordY = rightBound.y;
		if (angle < 0) {
			cordY =  initialRightY + initialRightY - rightBound.y;
		}
		rightCornerText.transform.position = new Vector3(rightBound.x, cordY, rightBound.z);
		
		cordX = rightBound.x - parentTransf.transform.position.x;
		cordY = rightBound.y - parentTransf.transform.position.y;
		if (angle < 0) {
			cordY = initialRightY + initialRightY - rightBound.y - parentTransf.transform.position.y;
		}
	}
    
    public void Rotate()
    {
        // With dtAngle 5: newAngle 40 goes to 45; on the next call 45 >= maxAngle flips dtAngle to
        // -5, giving 40.
        if(newAngle <= minAngle)
        {
            dtAngle *= -1;
        }else if(newAngle >= maxAngle)
        {
            dtAngle *= -1;
        }
        newAngle += dtAngle;
    }

    public override void Interact(int x)
    {
        Rotate();
    }
}
