using UnityEngine;

public class TriggerLaunchCannonPuzzle : Trigger
{
    // Start is called before the first frame update
    protected override void Start()
    {
        // The base Trigger setup must still run from this override.
        base.Start();
    }

    private void OnTriggerEnter(Collider other)
    {
    }
}
