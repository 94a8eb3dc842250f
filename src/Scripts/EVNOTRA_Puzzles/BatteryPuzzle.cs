/*
 * Drives three battery computers and a door. Start gives all three batteries the default color. An
 * interaction with x above 1 checks the first two batteries' answers. If both match, all three
 * batteries turn the success color, the third is fully lit and the door opens. Otherwise the first
 * two flash the fail color and reset after one second.
 */
using UnityEngine;

public class BatteryPuzzle : InteractiveObject
{

    public BatteryComputer[] computers;
    public BatteryDoor door;

    public Color defaultLightColor;
    public Color successLightColor;
    public Color failedLightColor;
    // Use this for initialization
    void Start()
    {
        if (!door)
        {
            // When no door is assigned, the fifth child is used instead.
            door = transform.GetChild(4).GetComponent<BatteryDoor>();
        }
        for (int i = 0; i < 3; i++)
        {
            computers[i].battery.SetColor(defaultLightColor);
            computers[i].battery.SetDefaultColor(defaultLightColor);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}

    public override void Interact(int x)
    {
        if (x > 1)
        {
            if (computers[0].battery.CheckAnswer() && computers[1].battery.CheckAnswer())
            {
                Debug.Log("Puzzle Complete\n");
                for (int i = 0; i < 3; i++)
                {
                    computers[i].battery.SetColor(successLightColor);
                }
                computers[2].battery.ActiveAllLights();
                door.OpenDoor();
            }
            else
            {
                Debug.Log("Puzzle Failed\n");
                for (int i = 0; i < 2; i++)
                {
                    computers[i].battery.SetColor(failedLightColor);
                    computers[i].battery.ResetValue(1);
                }
            }
        }

    }
}
