using UnityEngine;
// 1 Computador no puzzle triggered (trigger)
public class TriggerMinionComputer : Trigger {
    // Valor que representa o número deste computador
    public int number;
    // Valor que mantém o número de segundos que o computador permanecerá em ativo (LED, Mensagem)
    float activeTime;
    Material material;
    Color color;
    Color destColor;
    
    protected override void Start()
    {
        base.Start();
        // The LED is material slot 3, so the renderer needs at least four materials.
        material = GetComponent<MeshRenderer>().materials[3];
        // Starts at cyan so there is no fade-in.
        color = Color.cyan;
        destColor = Color.cyan;
    }

    // Update is called once per frame
    void Update()
    {

        // Enquanto o computador encontrar-se ativado, o seu LED deve permancer ativado também
        if (activeTime > 0)
        {
            // Green for about one second after each Interact, then eases back to cyan.
            activeTime -= Time.deltaTime;
            destColor = Color.green;
        }
        else
        {
            destColor = Color.cyan;
        }
        // Alteração de cor no LED
        // Lerp soma gradualmente a cor de destino com a atual utilizando o valor passado por parâmetro relativo a aceleração
        color = Color.Lerp(color, destColor, .1f);
        material.SetColor("_Color", color);
        material.SetColor("_EmissionColor", color);
    }

    // Sobreescrita do método de interagir (ativado pelo script InteractiveObject)
    public override void Interact(int x)
    {
        // Reset rather than added to, so repeated interactions don't stack.
        activeTime = 1;
        for (int i = 0; i < interactives.Count; i++)
        {
            // Passa o valor de entrada "number" que é referente a este computador
            interactives[i].Interact(number);
        }
    }
}
