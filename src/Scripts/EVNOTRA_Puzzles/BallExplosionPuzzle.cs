/*
 * Counts the direct children that carry BallExplosion and remembers the child door. Each ball hit
 * calls Decrement, and once the count reaches zero the door is destroyed one second later.
 */
using UnityEngine;

public class BallExplosionPuzzle : MonoBehaviour {
    
    private int count;
    private BallExplosionDoor door;
    // Use this for initialization
    void Start () {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.GetComponent<BallExplosion>())
            {
                count++;
            }
            if (child.GetComponent<BallExplosionDoor>())
            {
                door = child.GetComponent<BallExplosionDoor>();
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Decrement()
    {
        count--;
        // With no balls the count starts at zero, so the first Decrement already opens the door.
        if (count <= 0)
        {
            Debug.Log("Puzzle Solved");
            door.OpenDoor(1f);
        }
    }
}
