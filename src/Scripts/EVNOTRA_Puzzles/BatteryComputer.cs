using UnityEngine;

public class BatteryComputer : Trigger
{
	public int number;
    public Battery battery;
    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update ()
    {
	
	}

    /// <summary>
    /// Ignores x and forwards its own number, so the receiver can tell which computer was used.
    /// </summary>
    public override void Interact(int x)
    {
		battery.Increment();
		for (int i = 0; i < interactives.Count; i++)
		{
			interactives[i].Interact(number);
		}
    }
}
