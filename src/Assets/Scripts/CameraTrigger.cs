/*
 * While a Player-tagged collider is inside this trigger, the scene's CameraController is switched
 * to forced-angle state 2 aimed at target; leaving sets it back to follow state 1.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
    public CameraController mainCamera;
    public Transform target;

    private void Start()
    {
        mainCamera = FindObjectOfType<CameraController>();
    }

    private void Update()
    {
        
    }

    // camera trigger 

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            mainCamera.state = 2;
            mainCamera.target2 = target;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            mainCamera.state = 1;
        }
    }
}
