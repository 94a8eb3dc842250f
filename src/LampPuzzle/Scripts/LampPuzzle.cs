using UnityEngine;

/// <summary>
/// Opens the door once every CarniBulb child is inactive.
/// </summary>
public class LampPuzzle : MonoBehaviour {

    // Porta para ser aberta
    public ProximityDoor door;
    // Destroyer
    public GameObject destroyer;
    // Prancha
    public ObjectPrancha prancha;
    // Inimigos
    CarniBulb[] bulbs;

    public int bulbDir;

    bool isOver;

    // Use this for initialization
    void Start ()
    {
        isOver = false;
        // ProximityDoor checks its own enabled flag, so the door stays shut until AllDeath
        // re-enables it.
        door.enabled = false;
        // Collected once, so bulbs added later are never counted.
        bulbs = GetComponentsInChildren<CarniBulb>();
        foreach (CarniBulb bulb in bulbs)
        {
            // Every bulb gets the same knockback direction, replacing its own inspector value.
            bulb.playerKnockbackDir = bulbDir;
        }
    }

    // Se todos os inimigos estiverem desativados o puzzle está completo
    void CheckDeath()
    {
        // isOver makes AllDeath run only once; with no bulbs at all, the puzzle completes on the
        // first Update.
        if (!isOver)
        {
            foreach (CarniBulb bulb in bulbs)
            {
                if (bulb.isActive)
                {
                    return;
                }
            }
            AllDeath();
        }
        return;
    }

    // Abre a porta do puzzle e destrói os inimigos
    void AllDeath()
    {
        // Abre a porta
        door.enabled = true;
        
        // Cria efeitos de destroy e destrói os moscas
        foreach (CarniBulb bulb in bulbs)
        {
            GameObject obj = Instantiate(destroyer);
            obj.transform.position = bulb.transform.position;
            Destroy(bulb.gameObject);
        }
        
        // Desativa a parabola na fase 3
        prancha.enabled = false;
        // Set after the bulbs are destroyed, so later Update calls skip the loop over them.
        isOver = true;
    }


    // Update is called once per frame
    void Update ()
    {
        // Verifica se todos os inimigos foram desativados
        CheckDeath();
    }
}
