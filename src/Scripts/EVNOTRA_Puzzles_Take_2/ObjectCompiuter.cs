/*
 * Shows a success message on each interaction. For x of 1 or 2 it also sets the matching flag on
 * this object's TriggerElevator, and any other x only shows the message.
 */
using UnityEngine;

public class ObjectCompiuter : InteractiveObject
{
    TriggerElevator trigger;

    // Use this for initialization
    void Start()
    {
        trigger = GetComponent<TriggerElevator>();
    }

    public override void Interact(int x)
    {
        SuccessMessage.ShowMessage(
            "Ativado", "O computador foi ativado com sucesso",
            1.5f);
        if (x == 1)
        {
            trigger.active1 = true;
        }
        else if (x == 2)
        {
            trigger.active2 = true;
        }
    }
}
