using UnityEngine;

// Interactive trigger that only Nature can use (see PhysicsObject.OnTriggerEnter).
public class VineNature : Trigger
{
}
