/*
 * Player-character layer over PhysicsObject that forwards damage to a PlayerManager, moves the
 * camera's look offset, applies knockback and gates interaction on the animator. Awake sets up the
 * animator and a CharacterAtributes wrapper without calling the base Awake, so body comes from
 * PhysicsObject.OnEnable. Touching an enemy or standing in an EnemyAttack trigger deals damage,
 * jumps the player with force 20 and records knockDir. isKnockback is cleared only in
 * KnockBackWithForece once knockbackTime runs out, and until then it stops the trigger from
 * hitting again.
 */
using UnityEngine;

/*
 * PlayerController não guarda dados do personagem, pois toda hora muda.
 * 
 * Classes filhas cuidam especificamente de cada personagem.
 * Exemplo: AdaController, KhoraController...
 * 
 */

public class PlayerController : PhysicsObject
{
    public string ID;

    public CharacterAtributes character;

    public PlayerManager manager;
    public Animator anim;
    public GameObject trace;
    CameraController mainCamera;

    //BUFF Options
    public int buffDamage;
    public float buffSpeed;
    protected int lookDir1; //olhar para cima/baixo 
    protected int lookDir2; //olhar para frente
    private bool isKnockback;
    float knockbackTime = 0.4f;
    float initKnockTime = 0.4f;
    private int knockDir;
    public Vector3 knockbackForce;
    public bool isShield;

    public ClampCoordinates coordinates;

    public Collider wherePlayerAreStepping;
    protected override void Awake()
    {
        anim = gameObject.GetComponent<Animator>();
        knockbackForce = Vector3.zero;
        character = new CharacterAtributes
        {
            ani = gameObject.GetComponent<Animator>()
        };
        lookDir2 = 0;
        buffDamage = 0;
        buffSpeed = 0;

    }

    /// <summary>
    /// x is ignored; lookDir2 always becomes 1.
    /// </summary>
    public virtual void LookSide(int x)
    {

        lookDir2 = 1;
    }
    /// <summary>
    /// x 0 raises lookOffset by 5 per second up to 3 and x 2 lowers it to -3; other values only
    /// store lookDir1. At 60 fps the offset reaches 3 after about 36 calls.
    /// </summary>
    public virtual void LookTo(int x)
    {
        lookDir1 = x;
        if (x == 0)
        {
            mainCamera.looking = true;
            mainCamera.lookSpeed = 5;
            mainCamera.lookOffset += Time.deltaTime * mainCamera.lookSpeed;
            if (mainCamera.lookOffset > 3)
                mainCamera.lookOffset = 3;
        }
        if (x == 2)
        {
            mainCamera.looking = true;
            mainCamera.lookSpeed = 5;
            mainCamera.lookOffset -= Time.deltaTime * mainCamera.lookSpeed;
            if (mainCamera.lookOffset < -3)
                mainCamera.lookOffset = -3;
        }

    }
    protected override void Start()
    {
        base.Start();
        mainCamera = FindObjectOfType<CameraController>();
        inTriggerRange = false;
        anim = gameObject.GetComponent<Animator>();
        anim.SetFloat("runSpeed", 1.5f);
        direction = 1;
        maxCharges = 1;

        maxGravity = 160;
        minGravity = 80;
        friction = 2500;
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // Read after the base FixedUpdate has applied this step's gravity.
        isGrounded = IsGrounded();
    }

    public virtual void Damage()
    {
        manager.Damage();
    }
    public virtual void Damage(int damage)
    {
        manager.Damage(damage);
    }
    public virtual void Damage(float knockBack, int knockBackDir, int damage)
    {
        manager.Damage(damage);
        KnockBack(knockBack, knockBackDir);
    }

    public virtual void KnockBack(float force, int dir)
    {
        // Example: dir 1 and force 10 give (-1, 0.6, 0) normalized times 10, about (-8.57, 5.14,
        // 0), pushing left and up.
        Vector3 knockbackSide = new Vector3(-dir, .6f, 0);
        transform.rotation = Quaternion.Euler(0, 90 * dir, 0);
        knockbackForce = knockbackSide.normalized * force;
    }
    public virtual void KnockBack(float force, Vector3 side)
    {
        knockbackForce = side.normalized * force;
    }
    /// <summary>
    /// Moves the body by knockbackForce while its magnitude is above 0.5, shrinking it by 40 per
    /// second, so a force of 10 lasts about 0.24 s.
    /// </summary>
    protected virtual void KnockBackWithForece()
    {
        knockbackTime -= Time.deltaTime;
        if (knockbackTime <= 0)
        {
            isKnockback = false;
        }
        if (knockbackForce.magnitude - 0.5f <= 0)
        {

        }
        else
        {
            body.MovePosition(transform.position + knockbackForce * Time.deltaTime);
            knockbackForce = Vector3.ClampMagnitude(knockbackForce, knockbackForce.magnitude - Time.deltaTime * 40);
        }
    }

    public virtual void ShieldActivate()
    {

    }

    public void OnHit(GameObject other)
    {
        if (other.CompareTag("Enemy"))
        {
            Debug.Log("Enemy Collision Knock!");
            int damage = other.GetComponent<Enemy>().damage;
            Damage(damage);
            isKnockback = true;
            knockbackTime = initKnockTime;
            Jump(20);
            float side = transform.position.x - other.transform.position.x;
            // knockDir is +1 when the player is right of the enemy and -1 when left.
            knockDir = (int)Mathf.Sign(side);
        }
    }

    //Players não estavam machucados do inimigo ao apenas encostar no trigger da área de ataque do inimigo. Fiz essa gambiarra com uma trigger que toma dano de tudo e em cima do chão
    protected override void OnTriggerStay(Collider other)
    {

        if (other.gameObject.CompareTag("EnemyAttack"))
        {
            // The isKnockback check stops a lingering trigger from dealing damage on every physics
            // step.
            if (isKnockback == false)
            {
                Damage();
                isKnockback = true;
                knockbackTime = initKnockTime;
                Jump(20);
                float side = transform.position.x - other.gameObject.transform.position.x;
                knockDir = (int)Mathf.Sign(side);
            }
        }

    }

    public virtual void CharMove(float dir)
    {
    }
    /// <summary>
    /// Routes through Jump() so vertical speed is cleared and jumpForce applied; Jump(20) launches
    /// at sqrt(20 × 9.81) ≈ 14 units per second.
    /// </summary>
    public override void Jump(float force)
    {
        jumpForce = force;
        Jump();
        isJumping = true;
    }
    /// <summary>
    /// Recebe o comando do controlador, e envia para o interagivel.
    /// </summary>
    public override void Interact()
    {
        if (IsGrounded() && inTriggerRange)
        {
            // Checking both animator layers stops a second press from restarting an interaction
            // that is already playing.
            if (!anim.GetCurrentAnimatorStateInfo(1).IsName("Interact") && !anim.GetCurrentAnimatorStateInfo(0).IsName("Interact"))
            {
                character.ani.SetTrigger("interactStart");
                trigger.Interact(0);
            }
        }
    }
    public virtual void BasicATK()
    {

    }

    #region BreathingRiftTrace

    public void WhereImStepping()
    {
        int rayBreathRiftTraceDistance = 5;

        // The ray starts 0.5 ahead in the facing direction and 0.1 up, and angles forward and
        // down.
        Ray BreathRiftTraceRay = new Ray((transform.position + new Vector3(0.5f * direction, 0.1f, 0)),
            new Vector3(direction, -0.5f, 0));

        RaycastHit BreathRiftHit;
        Physics.Raycast(BreathRiftTraceRay, out BreathRiftHit, rayBreathRiftTraceDistance);

        Debug.DrawRay(BreathRiftTraceRay.origin, BreathRiftTraceRay.direction * rayBreathRiftTraceDistance, Color.magenta);

        // A miss leaves the hit at its default, so this becomes null.
        wherePlayerAreStepping = BreathRiftHit.collider;
    }
    #endregion

    #region RevivePlayer
    public void Revive()
    {
        knockbackForce = Vector3.zero;
        body.velocity = Vector3.zero;
    }
    #endregion
}
