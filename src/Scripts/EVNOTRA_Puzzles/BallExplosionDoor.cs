using UnityEngine;

public class BallExplosionDoor : MonoBehaviour
{
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Opening means destroying this object after time seconds.
    /// </summary>
    public void OpenDoor(float time = 0f)
    {
        Destroy(gameObject, time);
    }
}
