/*
 * Moves a Rigidbody character with its own gravity in place of Unity's. FixedUpdate calls Gravity,
 * which picks minGravityScale while rising and maxGravityScale while falling, then adds
 * globalGravity times that scale as an acceleration, or globalGravity times slopeForce on a slope.
 * Move writes the horizontal velocity directly, and Jump adds an upward velocity change. Ground
 * and slope checks are short downward raycasts that skip layer 2 and trigger colliders.
 */
using UnityEngine;

/*
 * PhysicsObject deve ser usada quando aquele GameObject NÃO depende do spline pra funcionar.
 * Ex:
 * Player no Area 2D
 * 
 */
public class PhysicsObject : MonoBehaviour
{
    public Rigidbody body;
    CapsuleCollider coll;
    public float gravity;
    protected float verticalVelocity;

    public float maxGravity;
    public float minGravity;
    public float gravityScale = 1;
    public float speed = 4.0f; // Velocidade max do personagem
    public float jumpForce = 10;// altura do pulo
    [SerializeField]
    protected float slopeForce = 1.0f;
    [SerializeField]
    protected float slopeForceRayLength = 1.0f;

    /// <summary>
    /// Negative, so globalGravity × scale × Vector3.up points down; Jump negates it again to keep
    /// the square root's argument positive.
    /// </summary>
    public static float globalGravity = -9.81f;
    public bool inTriggerRange;
    public Trigger trigger;

    public float direction;

    public int jumpCharges;
    public int maxCharges;
    public bool isGrounded;
    public bool isJumping;
    protected float horizontalVelocity;
    public float friction;

    public int minGravityScale = 4;
    public int maxGravityScale = 8;

    private void OnEnable()
    {
        body = GetComponent<Rigidbody>();
        // Gravity below then supplies the only downward force, and freezing rotation keeps the
        // capsule upright through collisions.
        body.useGravity = false;//false é como eu gostaria de usar. Porém, o useGravity do unity descobre quando o objeto está no ar, nos dando uma mão.
        body.freezeRotation = true;
        coll = GetComponent<CapsuleCollider>();
        CharacterController cc = GetComponent<CharacterController>();
        maxGravity = 160;
        minGravity = 80;
    }

    protected virtual void Awake()
    {
        body = GetComponent<Rigidbody>();
    }
    protected virtual void Start()
    {
    }
    protected virtual void FixedUpdate()
    {
        Gravity();
    }

    public virtual void Move(float dir)
    {
        Move(dir, speed);
    }

    public virtual void Move(float dir, float speed)
    {
        // o valor passado por parametro é o input do controle. 1 pra direita, zero de boa e -1 pra esquerda.
        if (dir != 0)
            dir = Mathf.Sign(dir);

        // Zero input keeps the last direction, so an idle character keeps facing its last side.
        if (dir != 0)
        {
            direction = dir;
        }
        transform.rotation = Quaternion.Euler(0, 90 * direction, 0);
        // While horizontalVelocity is set, it scales the move and zeroes vertical velocity:
        // horizontalVelocity 130 gives force 2, so speed 4 and dir 1 give an x velocity of 8.
        float force = horizontalVelocity != 0 ? Mathf.Abs(horizontalVelocity) / 65 : 1;
        body.velocity = new Vector3(dir * speed * force,
            horizontalVelocity == 0 ? body.velocity.y : 0, body.velocity.z);
    }

    public virtual void MoveWithForce(float force)
    {
        horizontalVelocity = force;
    }
    /// <summary>
    /// player input jump, pulo normalzim
    /// </summary>
    public virtual void Jump()
    {

        // Clearing vertical speed first gives every jump the same takeoff speed, whether the body
        // was falling or rising.
        body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
        // Example: jumpForce 10 gives sqrt(10 × 9.81) ≈ 9.9 units per second upward.
        body.AddForce(Vector3.up * Mathf.Sqrt(jumpForce * globalGravity * -1), ForceMode.VelocityChange);
        isJumping = true;

    }

    /// <summary>
    /// chamada de funcao generica de pulo
    /// </summary>
    /// <param name="force"></param>
    public virtual void Jump(float force)
    {

        body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);

        body.AddForce(Vector3.up * Mathf.Sqrt(force * globalGravity * -1), ForceMode.VelocityChange);
        jumpForce = force;
        isJumping = true;

    }
    /// <summary>
    /// Each branch replaces the initial Vector3.down. On flat ground the full scaled gravity still
    /// pushes down to keep contact; on a slope only globalGravity × slopeForce applies, e.g. -9.81
    /// with slopeForce 1 against -78.48 with scale 8.
    /// </summary>
    protected virtual void Gravity()
    {

        if (body.velocity.y > 0)
        {
            gravityScale = minGravityScale;
        }
        else if (body.velocity.y < 0)
        {
            gravityScale = maxGravityScale;
        }

        Vector3 force = Vector3.down;
        if (IsFalling())
        {
            // Being airborne ends the jump state, which lets OnSlope report slopes again.
            isJumping = false;
            force = globalGravity * gravityScale * Vector3.up;
        }
        else
        {
            if (OnSlope())
            {
                force = globalGravity * slopeForce * Vector3.up;
            }
            else
            {
                force = globalGravity * gravityScale * Vector3.up;
            }
        }
        body.AddForce(force, ForceMode.Acceleration);
    }

    /// <summary>
    /// Unlike Gravity(), this adds no force on flat ground. While falling in glide mode, vertical
    /// speed is set to 0.5 on every call, replacing any fall speed built up.
    /// </summary>
    protected virtual void Gravity(bool isglide)
    {//versao usada no glide
        if (body.velocity.y > 0)
        {//se tem velocidade para cima, then gravidade normal
            gravityScale = minGravityScale;
        }
        else if (body.velocity.y < 0)
        {
            gravityScale = maxGravityScale;
        }

        if (IsFalling())
        {
            isJumping = false;
            Vector3 force = globalGravity * gravityScale * Vector3.up;
            body.AddForce(force, ForceMode.Acceleration);
            if (isglide)
            {
                body.velocity = new Vector3(body.velocity.x, 0.5f, body.velocity.z);
            }
        }
        else if (OnSlope())
        {
            Vector3 force = globalGravity * slopeForce * Vector3.up;
            body.AddForce(force, ForceMode.Acceleration);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Triggers with VineNature register only for objects that have NatureController, and those
        // with BasePcTrigger or BatteryComputer only for objects with AdaController; any other
        // InteractiveTrigger registers for everyone.
        if (other.gameObject.tag == "InteractiveTrigger")
        {
            if (other.GetComponent<VineNature>())
            {
                if (gameObject.GetComponent<NatureController>())
                {
                    Debug.Log("entrou2");
                    inTriggerRange = true;
                    trigger = other.GetComponent<Trigger>();
                }
                else
                    return;
            }
            if (other.GetComponent<BasePcTrigger>() || other.GetComponent<BatteryComputer>())
            {
                if (gameObject.GetComponent<AdaController>())
                {
                    Debug.Log("entrou2");
                    inTriggerRange = true;
                    trigger = other.GetComponent<Trigger>();
                }
                else
                    return;
            }
            Debug.Log("entrou2");
            inTriggerRange = true;
            trigger = other.GetComponent<Trigger>();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "InteractiveTrigger")
        {
            inTriggerRange = false;
        }
    }
    /// <summary>
    /// Tells an InteractiveObject that the player has used the action button.
    /// </summary>
    public virtual void Interact()
    {
        Debug.Log("entrou");
        if (inTriggerRange)
        {
            trigger.Interact(0);
        }
    }

    public virtual bool IsFalling()
    {
        return !IsGrounded() && !OnSlope();
    }

    public virtual bool IsGrounded()
    {// funcao de colisao do personagem com o chao
        RaycastHit hit;

        Vector3 offsetRay = new Vector3(0, 0.1f, 0);

        Debug.DrawRay(body.position + -body.velocity * Time.deltaTime + offsetRay, Vector3.down * 0.5f, Color.red);

        // The origin is stepped back one frame along velocity and raised 0.1, so the 0.3-long ray
        // reaches 0.2 below that point. ~4 clears bit 2 (value 4), which leaves out layer 2.
        if (Physics.Raycast(body.position + -body.velocity * Time.deltaTime + offsetRay, Vector3.down, out hit,
            0.3f, ~4, QueryTriggerInteraction.Ignore))
        {
            return true;
        }
        return false;
    }

    protected bool OnSlope()
    {
        if (isJumping)
            return false;

        RaycastHit hit;
        Vector3 offsetRay = new Vector3(0, 0.2f, 0);

        Debug.DrawRay(body.position + offsetRay, Vector3.down * 0.5f, Color.yellow);

        // Uses the same back-projected origin as IsGrounded but raised 0.2; a hit whose normal is
        // not exactly up counts as a slope.
        if (Physics.Raycast(body.position + -body.velocity * Time.deltaTime + offsetRay, Vector3.down, out hit
            , 0.5f * slopeForceRayLength, ~4, QueryTriggerInteraction.Ignore))
        {
            if (hit.normal != Vector3.up)
                return true;
        }
        return false;
    }
    /// <summary>
    /// PlayerController overrides this to take damage from enemy attack areas.
    /// </summary>
    protected virtual void OnTriggerStay(Collider other)
    {
    }
}
