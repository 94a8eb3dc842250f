using UnityEngine;

public class ObjectMasterComputer : InteractiveObject
{

    // Trigger de destino (o trigger que deverá ser ativado pelo minion)
    TriggerMasterComputer trigger;

    // Use this for initialization
    void Start()
    {
        trigger = GetComponent<TriggerMasterComputer>();
    }

    // Método executado ao ser ativado pelo minion 
    public override void Interact(int x)
    {
        Debug.Log("Activating computer #" + x);
        trigger.SetActive(x);
    }
}
