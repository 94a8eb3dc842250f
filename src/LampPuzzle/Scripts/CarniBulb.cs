using UnityEngine;

/// <summary>
/// Stays active while the first thing the ray hits on the way to target is not a LightBlocker, and
/// dries out when it is.
/// </summary>
public class CarniBulb : MonoBehaviour {

    // Objeto alvo
    public Transform target;
    public int playerKnockbackDir;

    // Direção do vetor do raycast
    Vector3 direction;

    // Checa se o inimigo está optico
    public bool isActive;
    // Checa se esta bombando
    Collider col;

    // Use this for initialization
    void Start ()
    {
        col = GetComponent<Collider>();
        isActive = true;
        direction = target.position - transform.position;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Recomputed every frame because target can move; the ray length is this distance, so only
        // hits between this object and target count.
        direction = target.position - transform.position;


        // Raycast
        RaycastHit hit;
        // Caso a "luz" encoste com RaiLimit na luz o inimigo tem a animação "Dry" e desativa
        if (Physics.Raycast(transform.position, direction.normalized, out hit, direction.magnitude, -5, QueryTriggerInteraction.Ignore))
        {
            // A hit on the Player changes neither state, and so does no hit at all.
            if (hit.collider.gameObject.tag != "LightBlocker" && hit.collider.gameObject.tag != "Player")
            {
                isActive = true;
                col.enabled = true;
                GetComponent<Animator>().SetBool("Dry", false);
            }
            else if (hit.collider.gameObject.tag != "Player")
            {
                // Only a LightBlocker reaches here; disabling the collider also stops the damage
                // trigger.
                GetComponent<Animator>().SetBool("Dry", true);
                isActive = false;
                col.enabled = false;
            }
        }
	}

    // Caso o player encoste no triger do inimigo ele tem dano 
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            other.gameObject.GetComponent<PlayerController>().Damage(30f, playerKnockbackDir, 1);
        }
    }
}
