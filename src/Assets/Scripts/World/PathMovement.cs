/*
 * Moves a CharacterController character along a BGCurve spline, turning left/right input into
 * motion along the path's flattened tangent. Each Update runs Gravity, refills jump charges on the
 * ground, spends a jump requested by Jump, calls Move with the stored input and then applies
 * verticalVelocity separately. Move finds the closest curve point through math. math is built only
 * in GetCurve, so GetCurve must run before any movement.
 */
using UnityEngine;
using BansheeGz.BGSpline.Curve;
public class PathMovement : MonoBehaviour
{
    public bool inTriggerRange;
    /// <summary>
    /// Set on entering an InteractiveTrigger and kept after exit; Interact checks inTriggerRange
    /// before using it.
    /// </summary>
    public Trigger trigger;

    public BGCurve curve;
    public float direction;
    protected BGCurveBaseMath math;

    protected CharacterController controller;
    protected Rigidbody rb;
    protected float distance;
    /// <summary>
    /// Gravity swaps this for minGravity while rising or maxGravity while falling; Move also
    /// subtracts it from the y of each horizontal step.
    /// </summary>
    protected float gravity = 25.00f;
    protected float verticalVelocity;
    protected float horizontalVelocity;
    protected float friction;

    public float maxGravity;
    public float minGravity;

    public float speed = 8.0f;
    public float jumpForce;
    protected float distToGround;
    protected Vector3 forward;

    public int jumpCharges;
    public int maxCharges;
    RaycastHit hit;

    public bool onCollision;

    [SerializeField]
    protected float slopeForce = 1.0f;
    [SerializeField]
    protected float slopeForceRayLength = 1.0f;
    public bool isGrounded;
    public bool isJumping;
    protected Vector3 velocity;
    /// <summary>
    /// Update calls Move with this on every frame where it is nonzero; no method here assigns it.
    /// </summary>
    protected float move;
    /// <summary>
    /// Height saved while standing and at each jump start; PathCorrection uses it only for the y of
    /// its debug line.
    /// </summary>
    protected float groundedYPos;
    protected Vector3 edgeCorrection;
    [SerializeField]
    public float coordX;
    [SerializeField]
    public float coordY;

    [SerializeField]
    protected GameObject spawnerPlayer;
    [SerializeField]
    protected GameObject originCoordinatesObject;

    protected virtual void Awake()
    {

        controller = GetComponent<CharacterController>();
    }


    public void GetCurve()
    {
        GameObject path = GameObject.FindGameObjectWithTag("PlayerPath");
        // With no PlayerPath-tagged object, curve keeps its current value and math is built on
        // that.
        if (path)
            curve = path.GetComponent<BGCurve>();
        math = new BGCurveBaseMath(curve,
            new BGCurveBaseMath.Config(BGCurveBaseMath.Fields.PositionAndTangent));
    }

    /// <summary>
    /// Overwrites the inspector values of direction, maxCharges, maxGravity, minGravity and
    /// friction.
    /// </summary>
    protected virtual void Start()
    {

        inTriggerRange = false;
        direction = 1;
        maxCharges = 1;
        maxGravity = 160;
        minGravity = 80;
        edgeCorrection = Vector3.zero;
        friction = 10;
        spawnerPlayer = GameObject.FindGameObjectWithTag("SpawnerInit");
        coordX = 0;
        coordY = 0;
        SetOriginPosition(spawnerPlayer);
    }

    protected void UpdateCoordinates(GameObject origin)
    {
        // Example: player at (5, 2, 0) and origin at (1, 1, 0) give coordX 4 and coordY 1; z is
        // ignored.
        coordX = transform.position.x - origin.transform.position.x;
        coordY = transform.position.y - origin.transform.position.y;
    }
    public void SetOriginPosition(GameObject origin)
    {
        originCoordinatesObject = origin;
    }
    protected virtual void Update()
    {
        // Gravity runs first so that, on flat ground, the reset below cancels what it just added.
        Gravity();

        horizontalVelocity -= friction * Time.deltaTime;
        if (IsGrounded() || OnSlope())
        {
            if (!isJumping)
            {

                jumpCharges = maxCharges;
                groundedYPos = transform.position.y;
                if (!OnSlope())
                    verticalVelocity = 0;
            }
        }

        // The request is cleared even with no charges left, so with maxCharges 1 a second press in
        // the air does nothing until landing refills the charge.
        if (isJumping)
        {
            isJumping = false;
            if (jumpCharges > 0)
            {
                jumpCharges--;
                verticalVelocity = jumpForce;
                groundedYPos = transform.position.y;
            }
        }
        if (move != 0)
            Move(move);
        Vector3 moveVector = new Vector3(0f, verticalVelocity, 0);
        // If move is also zero, no controller.Move runs this frame and controller.isGrounded keeps
        // its last value.
        if (verticalVelocity != 0)
        {
            controller.Move(moveVector * Time.deltaTime);
        }
    }

    protected void MoveForward()
    {
        Vector3 curvePoint;
        forward = CalculateForwardFromClosestPoint(transform.position, out curvePoint);
        transform.rotation = Quaternion.LookRotation(forward);
        Debug.Log(forward);
        forward *= speed;

        if (OnSlope())
        {
            // Example: height 2 and slopeForce 1 add 1 unit per second downward to hold the
            // character on the slope.
            forward += Vector3.down * controller.height / 2 * slopeForce;
        }
        controller.Move(forward * Time.deltaTime);
    }
    protected void MoveBack()
    {
        Vector3 curvePoint;
        forward = CalculateForwardFromClosestPoint(transform.position, out curvePoint);
        transform.rotation = Quaternion.LookRotation(forward);
        Debug.Log(forward);
        // Walks backward along the path while still facing the forward tangent.
        forward *= -speed;

        if (OnSlope())
        {
            forward += Vector3.down * controller.height / 2 * slopeForce;
        }
        controller.Move(forward * Time.deltaTime);
    }

    public virtual void MoveWithForce(float force)
    {
        horizontalVelocity = force;
    }
    public virtual void Move(float dir)
    {

        if (dir == 0)
            return;
        direction = Mathf.Sign(dir);
        Vector3 curvePoint;
        forward = CalculateForwardFromClosestPoint(transform.position, out curvePoint);
        // dir flips the facing when negative and also scales the speed: dir 0.5 with speed 8 moves
        // 4 units per second.
        transform.rotation = Quaternion.LookRotation(forward * dir);
        PathCorrection(curvePoint);
        forward *= dir * speed;
        forward += edgeCorrection;
        // With maxGravity 160 in effect and a 0.02 s frame this is -3.2 per second, about 0.064
        // units down after the multiply below.
        forward.y -= gravity * Time.deltaTime;
        controller.Move(forward * Time.deltaTime);


    }
    public virtual void Move(float dir, float speed)
    {

        if (dir == 0)
            return;
        direction = Mathf.Sign(dir);
        Vector3 curvePoint;
        forward = CalculateForwardFromClosestPoint(transform.position, out curvePoint);
        transform.rotation = Quaternion.LookRotation(forward * dir);
        PathCorrection(curvePoint);
        forward *= dir * speed;
        forward += edgeCorrection;
        forward.y -= gravity * Time.deltaTime;
        controller.Move(forward * Time.deltaTime);
    }
    /// <summary>
    /// Closes 10% of the horizontal gap to the curve point per call while keeping the current
    /// height: 1 unit off becomes 0.9, then 0.81.
    /// </summary>
    protected void PathCorrection(Vector3 curvePoint)
    {
        Vector3 ourPos = transform.position;
        ourPos.y = groundedYPos;
        Debug.DrawLine(ourPos, curvePoint, Color.green);
        Vector3 newPos = Vector3.Lerp(ourPos, curvePoint, 0.1f);
        transform.position = new Vector3(newPos.x, transform.position.y, newPos.z);
    }
    public bool IsGrounded()
    {
        if (controller.isGrounded)
        {
            isGrounded = true;

        }
        else
        {
            isGrounded = false;

        }
        return controller.isGrounded;
    }
    public bool IsFalling()
    {
        return !IsGrounded();
    }

    /// <summary>
    /// False while a jump is pending; otherwise any ground within 0.5 × slopeForceRayLength whose
    /// normal is not exactly up counts as a slope.
    /// </summary>
    protected bool OnSlope()
    {
        if (isJumping)
            return false;

        Debug.DrawRay(transform.position, Vector3.down * 0.5f, Color.magenta);

        RaycastHit hit;
        if (Physics.Raycast(transform.position, Vector3.down, out hit, 0.5f * slopeForceRayLength))
        {
            if (hit.normal != Vector3.up)
                return true;
        }
        return false;
    }

    protected virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Forward × up is the sideways axis, and normal × sideways lies on the hit surface along
        // the movement; flat floor gives it y 0 and a 45° slope about ±0.7.
        Vector3 perpendicularVector = Vector3.Cross(forward, Vector3.up);
        perpendicularVector = Vector3.Cross(hit.normal, perpendicularVector);
        Debug.DrawRay(hit.point, perpendicularVector.normalized * 4, Color.cyan);

        if (hit.gameObject.CompareTag("Destructible"))
        {
            hit.gameObject.GetComponent<DestructibleFloor>().Destruct(gameObject);
        }

        if (hit.gameObject.CompareTag("Finish"))
        {
            hit.gameObject.GetComponent<Rigidbody>().AddForceAtPosition(forward + new Vector3(0, verticalVelocity, 0), hit.point);
        }

        if (controller)
        {
            // Only y from 0.7 to just under 0.8 gets a push of 8; every other hit, flat floor
            // included, gets 4.
            if (perpendicularVector.normalized.y >= 0.7f)
            {
                if (perpendicularVector.normalized.y < 0.8f)
                    edgeCorrection = perpendicularVector.normalized * 8;
                else
                    edgeCorrection = perpendicularVector.normalized * 4;
            }
            else
                edgeCorrection = perpendicularVector.normalized * 4;
            onCollision = true;
        }
    }

    /// <summary>
    /// Only records the request; the next Update applies jumpForce if a charge is left.
    /// </summary>
    public virtual void Jump(float force)
    {

        jumpForce = force;
        isJumping = true;
    }
    /// <summary>
    /// Zero vertical speed keeps the last gravity. Example: rising at 10 with minGravity 80 over
    /// 0.02 s leaves 8.4.
    /// </summary>
    protected virtual void Gravity()
    {
        if (verticalVelocity > 0f)
        {
            gravity = minGravity;
        }
        if (verticalVelocity < 0f)
        {
            gravity = maxGravity;
        }
        if (IsFalling())
        {
            verticalVelocity -= gravity * Time.deltaTime;
        }
    }

    public Vector3 CalculateForwardFromClosestPoint(Vector3 outsidePoint, out Vector3 curvePoint)
    {
        Vector3 tangent = CalculateTangentFromClosestPoint(outsidePoint, out curvePoint);
        tangent.y = 0f;
        return tangent.normalized;
    }

    private Vector3 CalculateTangentFromClosestPoint(Vector3 outsidePoint, out Vector3 curvePoint)
    {
        float distance = math.GetDistance(-1);
        float outDistance;

        curvePoint = math.CalcPositionByClosestPoint(outsidePoint, out outDistance);
        Vector3 tangent = math.CalcTangentByDistance(outDistance);

        return tangent;
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("entrou1");

        if (other.GetComponent<Collider>().gameObject.tag == "InteractiveTrigger")
        {
            Debug.Log("entrou2");
            inTriggerRange = true;
            trigger = other.GetComponent<Trigger>();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().gameObject.tag == "InteractiveTrigger")
        {
            inTriggerRange = false;
        }
    }
    public virtual void Interact()
    {
        Debug.Log("entrou");
        if (inTriggerRange)
        {
            trigger.Interact(0);
        }
    }

    public float GetDistance()
    {
        return math.GetDistance(-1);
    }
}
