/*
 * Forwards an interaction through the base Trigger only when both computer flags, which
 * ObjectCompiuter sets, are true. Otherwise it shows a failure message and forwards nothing.
 */
using UnityEngine;

public class TriggerElevator : Trigger
{

    public bool active1;
    public bool active2;


    // Update is called once per frame
    void Update()
    {
    }

    public override void Interact(int x)
    {
        if (active1 && active2)
        {
            SuccessMessage.ShowMessage(
              "ELEVADOR ATIVADO", "Elevador agora está funcionando!",
              1.5f);
            base.Interact(x);
        }
        else
        {
            FailMessage.ShowMessage(
               "DESATIVADO", "Necessário ativar outros dois computadores.",
               1.5f);
        }
    }
}
