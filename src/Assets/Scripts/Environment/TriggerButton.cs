using UnityEngine;

/// <summary>
/// Adds nothing to Trigger beyond an empty Update.
/// </summary>
public class TriggerButton : Trigger {
    // Update is called once per frame
    void Update()
    {
        
    }
}
