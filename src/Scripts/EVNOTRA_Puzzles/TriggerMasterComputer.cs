using UnityEngine;
using UnityEngine.UI;
// 1 Computador Master (trigger)
public class TriggerMasterComputer : Trigger
{

    // Array onde cada valor representa o estado do respectivo minion numerado
    [SerializeField]
    bool[] active;
    // Valor que indica se este trigger está ativo
    // Este valor somente será positivo caso todos os minions estejam em ativos
    public bool on;

    // Valor do LED do computador
    private Color color;
    // Cor de destino do LED
    private Color destColor;
    // Material do LED (utilizado para modificar o emmisive do material e causar brilho)
    Material material;
    
    public string messageUp = string.Empty;
    public string messageDown = string.Empty;

    public float messageDuration = 1.5f;

    // Booleano utilizado pela função Interagir local, impedindo várias execuções em uma simples interação
    bool interacted;
    // Valor que mantém o número de segundos que o computador deve permanecer ativado (LED, Mensagem)
    float activeTime;

    protected override void Start()
    {
        base.Start();
        // The LED is material slot 3, so the renderer needs at least four materials.
        material = GetComponent<MeshRenderer>().materials[3];
        color = Color.black;
        destColor = Color.red;
    }

    // Update is called once per frame
    void Update()
    {

        // Enquanto o computador encontrar-se ativado, o seu LED deve permancer ativado também
        if (activeTime > 0)
        {
            // While activeTime is positive the LED shows green and on is not rechecked.
            destColor = Color.green;
            activeTime -= Time.deltaTime;
        }
        // Caso contrário checar se todos os minions deste trigger foram ativados (AllActive)
        // Se sim ativar este computador definitivamente (on) e mantê-lo ativo (activeTime até -infinito)
        else if (AllActive())
        {
            // This class never sets on back to false, even if SetActive(x, false) later clears a
            // minion.
            on = true;
            destColor = Color.cyan;
        }

        // Alteração de cor no LED
        // Lerp soma gradualmente a cor de destino com a atual utilizando o valor passado por parâmetro relativo a aceleração
        color = Color.Lerp(color, destColor, .1f);
        material.SetColor("_Color", color);
        material.SetColor("_EmissionColor", color);
    }
    /// <summary>
    /// Returns true if all the element of the array are true (minions are active)
    /// </summary>
    bool AllActive()
    {
        // An empty array counts as all active, so on becomes true at the first Update.
        foreach (bool b in active)
        {
            if (!b)
            {
                return false;
            }
        }
        return true;
    }

    // Sobreescrita do método de interagir (ativado pelo script InteractiveObject)
    public override void Interact(int x)
    {
        // Caso este computador esteja ativado...
        if (on)
        {
            // Executa o método de dentro da classe base (InteractiveObject), que ativará as saídas ou outros computadores
            base.Interact(x);
            // Gives one second of green feedback for each interaction that passes.
            activeTime = 1;
        }
    }
    
    /// <summary>
    /// Applied only when x is below the array length; x must also be non-negative.
    /// </summary>
    public void SetActive(int x)
    {
        // Ativa o minion numerado
        if (active.Length > x)
        {
            active[x] = true;
        }
    }

    /// <summary>
    /// Same bounds rule, but it also lets a minion be cleared.
    /// </summary>
    public void SetActive(int x, bool state)
    {
        if (active.Length > x)
        {
            active[x] = state;
        }
    }
}
