using UnityEngine;

/// <summary>
/// Both callbacks are empty, so entering this trigger does nothing.
/// </summary>
public class MessageControlTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider col) {
        
    }
}
