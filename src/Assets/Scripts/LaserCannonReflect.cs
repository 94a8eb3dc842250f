/*
 * Drives a vertically stepping cannon. While a Player is inside its trigger, its beam runs from
 * the aim point to the first collider to the right. If that collider's object is named "Prisma",
 * the linked Prisma is switched on; otherwise, or on a miss, it is switched off. Move, called by
 * LaserReflectPuzzle, sets a target height one dir step away and shifts index. Update eases the
 * cannon toward that height and reverses dir when index reaches 0 or size, so repeated moves sweep
 * up and down.
 */
using UnityEngine;

public class LaserCannonReflect : MonoBehaviour
{
    private Transform target;
    public Transform aim;
    public float turnSpeed;
    public float coolDownTime;
    public float knockBackForce;
    public float precision;
    public float reach;
    public int damage;
    public LineRenderer line;

    float coolDownTimePast;
    bool ShootFlag;
    float angle;
    bool isActive;
    /// <summary>
    /// Sign of each Move step; it starts at -1 and flips at either end of the index range.
    /// </summary>
    int dir = -1;

    Vector3 cast;
    Vector3 targetVec;
    Vector3 targetRay;
    Vector3 linePos;
    Vector3 newPosition;

    [SerializeField]
    private Prisma prisma;
    [SerializeField]
    private int index;
    [SerializeField]
    private int size = 3;

    void Start()
    {
        isActive = false;
        coolDownTimePast = 0;
        ShootFlag = false;
        line = GetComponent<LineRenderer>();
        line.SetPosition(0, transform.position);
        line.SetPosition(1, transform.position);
        // Starting at the current position means the height easing in Update does nothing until
        // Move is called.
        newPosition = transform.position;
    }

    void Update()
    {

        if (isActive) // active
        {
            coolDownTimePast -= Time.deltaTime;

            // The beam start follows the aim point every frame, so it moves with the cannon.
            line.SetPosition(0, aim.position);

            RaycastHit hit;
            cast = aim.transform.position - transform.position;


            targetRay = Vector3.RotateTowards(transform.forward.normalized, targetVec.normalized, Time.deltaTime * 0.1f * turnSpeed, 0);
            if ((targetVec.normalized - targetRay).magnitude < precision && (targetVec.normalized - targetRay).magnitude > -precision)
            {
                coolDownTimePast = coolDownTime;
                ShootFlag = true;
            }

            linePos = new Vector3(transform.position.x + targetRay.normalized.x * reach, transform.position.y + targetRay.normalized.y * reach, transform.position.z + targetRay.normalized.z * reach);
            line.SetPosition(1, linePos);
            line.startColor = Color.green;
            line.endColor = Color.green;
            line.startWidth = 0.1f;
            line.endWidth = 0.1f;

            // Horizontal ray toward +x from the aim point, 1.5*reach long, testing every layer but
            // 2 and ignoring triggers. The beam end takes the hit collider's x at the aim's
            // height, so the drawn beam stays level.
            if (Physics.Raycast(aim.position, Vector3.right,out hit, 1.5f*reach, -5, QueryTriggerInteraction.Ignore))
            {
                Vector3 newVec = new Vector3(hit.collider.transform.position.x, aim.position.y, aim.position.z);
                line.SetPosition(1, newVec);
                // The check is on the exact GameObject name, not a tag.
                if (hit.collider.gameObject.name == "Prisma")
                {
                    prisma.SetActive();
                } else
                {
                    prisma.SetActive(false);
                }
                
            }else
            {
                prisma.SetActive(false);
            }
           
            // Bounce example with size 3 and dir -1: moves take index 1, 2, 3; Update then sets
            // index to 2 and dir to 1, so the next Move raises the cannon instead of lowering it.
            if (index >= size)
            {
                index--;
                dir = -dir;
            }
            else if (index <= 0)
            {
                index++;
                dir = -dir;
            }
            

            targetRay.z = 0;
            transform.rotation = Quaternion.LookRotation(targetRay);

            // A Player whose PlayerController is disabled deactivates the cannon.
            if (!target.gameObject.GetComponent<PlayerController>().enabled) // target.gameObject is dead
            {
                isActive = false;
            }

            Vector3 newV = transform.position;
            // Each frame covers 20% of the remaining height gap, e.g. a 1-unit step leaves 0.8,
            // then 0.64, so the move settles over several frames.
            newV.y = Mathf.Lerp(newV.y, newPosition.y, 0.2f);
            transform.position = newV;

        }
    }

    /// <summary>
    /// Same hit logic as LaserCannon.Shoot: the ray ignores triggers and dir is 1 for a Player left
    /// of the cannon, -1 otherwise.
    /// </summary>
    private void Shoot()
    {
        ShootFlag = false;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, targetRay.normalized, out hit, reach, -5, QueryTriggerInteraction.Ignore))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
                int dir = 0;
                if (hit.collider.transform.position.x < transform.position.x)
                {
                    dir = 1;
                }
                else
                {
                    dir = -1;
                }
                hit.collider.gameObject.GetComponent<PlayerController>().Damage(knockBackForce, dir, damage);
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (!isActive && col.gameObject.transform.tag == "Player" )
        {
            target = col.gameObject.transform;
            isActive = true;
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (!isActive && col.gameObject.transform.tag == "Player")
        {
            target = col.gameObject.transform;
            isActive = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (isActive && col.gameObject.transform.tag == "Player")
        {
            isActive = false;
        }
    }

    /// <summary>
    /// The argument is not read; the step comes from the field dir. newPosition starts from the
    /// current, possibly still easing, position.
    /// </summary>
    public void Move(float dir)
    {
        newPosition = transform.position;
        newPosition.y += this.dir;
        index -= this.dir;
    }
}
