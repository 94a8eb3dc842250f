using UnityEngine;
using DuloGames.UI;

/// <summary>
/// Base for enemies. Handles movement along x, knockback, melee damage, jumps, grounding and timed
/// destruction.
/// </summary>
public class EnemyController : MonoBehaviour
{
    [SerializeField] private float cdDestroy;
    [SerializeField] protected float life = 20; // Vida do inimigo
    [SerializeField] protected float speed = 8f; //Velocidade do inimigo
    [SerializeField] protected float damage = 5f; //Damage da ataque
    [SerializeField] protected float distanceToFollow = 25f; // Distância que ele quanto ele consegue seguir o player
    [SerializeField] protected float distanceToAttack = 4f; //Distância que quanto ele consegue atacar o player
    [SerializeField] protected float jumpForce = 12f; // Força de pulo do inimigo
    /// <summary>
    /// ApllyGravityForce uses gravity times downForce, which is -19.62 with these defaults.
    /// </summary>
    protected float downForce = 2f, gravity = -9.81f; // Força de gravidade
                                                      // Novo sistema de Knockback
    protected Vector3 knockBackVec = Vector3.zero; // Vetor que armazena a direção do empurrão
    /// <summary>
    /// Allows one air push per spell in the air. It is re-armed on the ground.
    /// </summary>
    private bool canFly = true; // Verificador de que ele pode ser empurrado no chao
    [SerializeField] protected float distanceToFound = 18f; // Distância que ele "vai" acordar
    [SerializeField] private float cooldownAttack = 0.7f; // Cooldown do ataque
    protected float cdAttackTime = 1.5f; // Cooldown para ser atualizado
    [SerializeField] protected float knockbackForce = 50;

    private Rigidbody rb; // Rigidbody do inimigo
    public GameObject deathEffect; // Prefab de efeito de morte
    public GameObject damageEffect; // Prefab de efeito de dano
    protected float direction; // Direção que o inimigo esta indo
    protected Transform target; // Alvo do inimigo
    protected bool playerOnArea; // Bool que verifica se o player esta na area de dano

    protected void Awake()
    {
        rb = GetComponent<Rigidbody>(); // Pegando o rigidbody                    
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Enemy"), LayerMask.NameToLayer("Enemy"), true);
    }

    protected virtual void FixedUpdate()
    {       

        KnockBackWithForce();
    }

    // Comportamentos que fazem o inimigo se movimentar até o player
    #region Behaviours
    protected void EnemyMove()
    {
        // Mathf.Sign gives 1 for zero. Facing is ±90 degrees about y.
        direction = Mathf.Sign(target.position.x - transform.position.x); // Pegando a direção
        transform.rotation = Quaternion.Euler(0, 90f * direction, 0); // Rotacionando ele na direção do player 

        if (IsGrounded())
        {
            // Sets y to zero every step while grounded.
            rb.velocity = new Vector3(speed * direction, 0, 0); // andar no trigger
            canFly = true;
        }
        else
        {
            if (canFly)
            {
                canFly = false;
                Vector3 directionDier = new Vector3(target.position.x - transform.position.x, target.position.y - transform.position.y, target.position.z - transform.position.z);

                
                // The default force mode is used, with the raw offset as the force, so a farther
                // target gives a stronger push.
                rb.AddForce(directionDier);
            }
        }
    }

    #endregion

    // Sistema de Knockback e utilizado no player
    #region KnockBack
    public virtual void KnockBack(float force, int dir, Vector3 direct)
    {
        Vector3 direction = direct; //Vector3.right - Direção para onde o inimigo deveria sair ao ser atingido
        transform.rotation = Quaternion.Euler(0, 90*dir, 0); // Rotaciona o gameobject para a direção inversa a o player que atacou
        // force é a forca como e referenciado

        knockBackVec = direction.normalized * force; // Normaliza direção com magnitude de força
    }

    protected virtual void KnockBackWithForce()
    {
        // The threshold is 0.05. Below it, knockback stops moving the body.
        if (knockBackVec.magnitude - 50 * 0.001f <= 0 ) // Primeira condicional retorna sem aplicar uma forca
        {  
           return;
        }
        else
        {
            // Metodo que so entrara quando o vetor tiver uma força aplicada
            rb.MovePosition(transform.position + (knockBackVec)  * Time.deltaTime);

            // Shrinks by 40 units per second, which is 0.8 per 0.02 s step.
            knockBackVec = Vector3.ClampMagnitude(knockBackVec, knockBackVec.magnitude - (Time.fixedDeltaTime * 40));
        }
    }

    protected void ApllyGravityForce()
    {
        // Replaces the whole velocity, so x and z become zero.
        rb.velocity = new Vector3(0, gravity * downForce, 0);
    }

    public void TakeDamage(float force, int dir, float damage, Vector3 direct)
    {
        // The effect and knockback happen even when life is already zero or below.
        Instantiate(damageEffect, transform.position, transform.rotation);
        KnockBack(force, dir,direct);
        if (life > 0)
        {
            life -= damage;
            // Death schedules destruction only once life drops below 1.
            Death();
        }
    }

    #endregion

    // Attack da inimigo - Ação de causar dano no player
    #region Attack
    protected void Attack() // Metodo que vai verificar se o player esta na área de ataque
    {

        if (playerOnArea)
        {
            // Verifica se a posição é maior que 0 vai pra esquerda ou direita e tudo será dependedo da posição do player. * player pov!
            int knock = 0;
            if (direction > 0)
            {
                // The knock direction is opposite to the direction the enemy moves.
                knock = -1;
            }
            if (direction < 0)
            {
                knock = 1;
            }
            // The (int) cast truncates damage; 5.7 becomes 5.
            target.GetComponent<PlayerController>().Damage(knockbackForce, knock, (int)damage);
        }

        cdAttackTime = cooldownAttack; //Atualiza o tempo zerado de ataque
    }

    #endregion 

    //Metodo de ataque do inimigo usando força e direção (pulo para atacar)
    #region Jump
    protected void Jump(Vector3 jumpPosition)
    {
        rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse); // Adiciona uma impulsão para cima, com a força de pulo (propriedade do inimigo)

        Vector3 jumpPositionGo = new Vector3(jumpPosition.x - transform.position.x, jumpPosition.y - transform.position.y, jumpPosition.z - transform.position.z);
        // Unlike the upward impulse, this uses the default force mode for one step, scaled by the
        // raw offset.
        rb.AddForce(jumpPositionGo);
    }

    protected void Jump()
    {
        rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse); // Adiciona uma impulsão para cima, com a força de pulo (propriedade do inimigo)

        Vector3 jumpPositionGo = new Vector3(target.position.x - transform.position.x, target.position.y - transform.position.y, target.position.z - transform.position.z);
        rb.AddForce(jumpPositionGo);
    }

    #endregion

    //Verifica se o inimigo esta no chao
    #region IsGrouded
    public virtual bool IsGrounded()
    {
        RaycastHit hit;
        Vector3 offsetref = new Vector3(0, 0.2f, 0);
        // The ray starts 0.2 above the body and reaches 0.3 below it. It skips layer 2 and
        // triggers.
        if (Physics.Raycast(rb.position + offsetref, Vector3.down, out hit, 0.5f, ~(1 << 2), QueryTriggerInteraction.Ignore))
        {
            return true;
        }
        return false;
    }
    #endregion

    //Verifica se o inimigo morreu
    #region Death
    protected void Death()
    {

        if (life < 1)
        {
            // Invoke uses the method name as a string, so renaming SelfDestroy breaks it without
            // any compile error.
            Invoke("SelfDestroy", cdDestroy);
        }
    }

    private void SelfDestroy()
    {
        Instantiate(deathEffect, transform.position, transform.rotation);
        Destroy(gameObject);
    }
    #endregion

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, distanceToFound);
    }
}
