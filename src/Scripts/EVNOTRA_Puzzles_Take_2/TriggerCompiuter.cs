/*
 * Shows a message on each interaction, then forwards this computer's own number, not the incoming
 * x, to every linked interactive.
 */
using UnityEngine;

public class TriggerCompiuter : Trigger {

    public int number;

    public override void Interact(int x)
    {
        SuccessMessage.ShowMessage(
            "NAAAAO", "O computador foi ativado com sucesso",
            1.5f);
        for (int i = 0; i < interactives.Count; i++)
        {
            Debug.Log("oo");
            interactives[i].Interact(number);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
