/*
 * An Elevator whose platform is set to its first child after the base setup has run.
 */
using UnityEngine;

public class Seesaw : Elevator
{
    protected override void Start()
    {
        base.Start();
        platform = transform.GetChild(0);
    }

	protected override void Update ()
    {
        base.Update();
    }
}
