using UnityEngine;

// Interactive trigger of a computer that only Ada can use (see PhysicsObject.OnTriggerEnter).
public class BasePcTrigger : Trigger
{
}
