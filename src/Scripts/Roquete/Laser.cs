using UnityEngine;
using System.Collections;

/// <summary>
/// Tracks the first Player with a PathMovement: it sweeps endPos toward the player and locks for
/// about 2 seconds once close enough.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class Laser : MonoBehaviour
{
    LineRenderer line;
    public Transform target;
    Vector3 endPos;
    bool locked;
    Vector3 targetOffset;

    float lockTime = 2f;

    public Material searchMaterial;

    // Use this for initialization
    void Start ()
    {
        line = GetComponent<LineRenderer>();
        line.enabled = false;
        endPos = transform.position;
        // Cleared so the runtime search below always picks the target, ignoring any inspector
        // value.
        target = null;
        // Aims 2 units above the target's pivot.
        targetOffset = new Vector3(0f, 2f, 0f);

        // Debug lasermaterial
        searchMaterial = new Material(Shader.Find("Sprites/Default"));
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Caso não tenha recebido o valor do alvo
        if (!target)
        {
            // Achar os objetos com tag player, cria um array
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Player");

            // Takes the first match; if none has PathMovement, the search repeats every frame.
            foreach (GameObject obj in objs)
            {
                // caso o player encontrado contenha um script de PathMovement, a posição do mesmo será o endPos por o player
                if (obj.GetComponent<PathMovement>()){
                    target = obj.transform;
                    break;
                }
            }
        }
        else
        {
            LaserActive();
        }
    }

    // Laser ativo 
    void LaserActive()
    {
        // lockTime counts down from 2; the >= 0 test lets it go just below zero before the lock
        // ends and the value is reset.
        if (locked)
        {
            // caso o lock seja negative
            if (lockTime >= 0)
            {
                lockTime -= 1f * Time.deltaTime;
            }
            else // caso contrário 
            {
                locked = false;
                lockTime = 2;
            }
            // Para rotina e inicia novamente a coroutine
            StopCoroutine("FireLaser");
            StartCoroutine("FireLaser");
        }
        else
        {
            // Para rotina e inicia novamente a coroutine
            StopCoroutine("Search");
            StartCoroutine("Search");
        }
    }

    // Procurar 
    IEnumerator Search()
    {
        // Renderizar laser interno
        line.enabled = true;

        // Mover inicio do lazer de acordo com a posição do laser e do endPos
        endPos = Vector3.MoveTowards(endPos, target.position + targetOffset, 0.30f);
        // Caso se o endPos seja igual 
        if (Vector3.Distance(endPos, target.position + targetOffset) <= 1f)
        {
            // Checa que o raio fez conexão com o harpoon
            locked = true;
        }
        line.material = null;
        // Desenha a mira da câmera
        DrawLaser();
        // por fim pausa a rotina 
        yield return null;
    }

    // Executa um único tiro de aviso na qual o pensonagem deve se esquivar 
    IEnumerator FireLaser()
    {
        // rendereizar o lazer 
        line.enabled = true;

        line.material = searchMaterial;
        DrawLaser();

        yield return null;
    }

    // Desenha a râmera
    void DrawLaser()
    {
        // rasterar o laser a 100 pixeis do ponto ponto de partida referenciado na posição de endPos 
        Ray ray = new Ray(transform.position, endPos - transform.position);
        // Adiciona o ponto de origem no LineRenderer
        line.SetPosition(0, ray.origin);
        
        // Rastreador do Rat
        RaycastHit hit;
        // Caso colida 
        if (Physics.Raycast(ray, out hit, 100, -5,QueryTriggerInteraction.Ignore))
        {
            // ou caso ele encoste no player e não está locado 
            if (hit.transform.CompareTag("Player") && !locked)
            {
                // não está locado e não houve conexão
                locked = true;
            }
            // adiciona o ponto de conexão com o primeiro objeto que foi encoatrado outro ponto de origem no LineRender
            line.SetPosition(1, hit.point);
        }
        else
        {
            line.SetPosition(1, ray.GetPoint(100));
        }
    }

    /// <summary>
    /// Turns at most 1 radian (about 57 degrees) from the current forward per call; the zero
    /// magnitude delta keeps forward's length.
    /// </summary>
    public Vector3 GetAngle()
    {
        // rotaciona o personagem em x gruas em direção ao y com base no personagem
        return Vector3.RotateTowards(transform.forward, endPos-transform.position, 1f, 0f);
    }

    // Busca o angulo de rotação do transform de acordo com o personagem
    public float GetAngle(Vector3 position)
    {
        // Both vectors are measured from the world origin, not from this transform.
        return Vector3.Angle(position, endPos);
    }
}
