/*
 * Drives a turret that tracks a Player while they are inside its trigger, turning a little each
 * frame and drawing its beam with the LineRenderer. The trigger callbacks pick the target and set
 * isActive. Update then steers toward the target: the beam is green while aiming and turns red
 * once the aim is close enough and a shot is armed. When that countdown runs out, Shoot raycasts
 * along the aim and damages and knocks back a Player it hits. LockTarget pins the cannon onto a
 * given transform, which blocks firing and trigger retargeting until Unlock.
 */
using UnityEngine;

public class LaserCannon:MonoBehaviour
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

    /// <summary>
    /// Counts down by deltaTime each active frame; aiming only runs while it is &lt;= 0, and arming
    /// a shot resets it to coolDownTime, so it acts as the delay between locking aim and firing.
    /// </summary>
    float coolDownTimePast;
    bool ShootFlag;
    float angle;
    bool isActive;
    int dir;

    Vector3 cast;
    Vector3 targetVec;
    Vector3 targetRay;
    Vector3 linePos;
    private bool targetLocked;
	
	void Start () {
        isActive = false;
        coolDownTimePast = 0;
        ShootFlag = false;
        line = GetComponent<LineRenderer>();
        line.SetPosition(0, transform.position);
        line.SetPosition(1, transform.position);
	}

    void Update()
    {
       
        if (isActive) // active
        {
            coolDownTimePast -= Time.deltaTime;

            if (coolDownTimePast <= 0 && !ShootFlag)
            {
                cast = aim.transform.position - transform.position;
                // Unlocked, the cannon aims one unit above the target's pivot; locked, it aims
                // straight at the pivot.
                targetVec = new Vector3(target.position.x - transform.position.x, target.position.y + (targetLocked ? 0 : 1) - transform.position.y, target.position.z - transform.position.z);

                // Turns the forward vector toward the target by at most deltaTime*0.1*turnSpeed
                // radians, e.g. turnSpeed 10 at 60 fps gives about 0.0167 rad per frame.
                targetRay = Vector3.RotateTowards(transform.forward.normalized, targetVec.normalized, Time.deltaTime * 0.1f * turnSpeed, 0);
                
                if (!targetLocked)
                {
                    // The gap between the unit target direction and the new aim is compared with
                    // precision; once it is small enough, a shot is armed and the countdown
                    // starts, which also pauses aiming because ShootFlag is now set.
                    if ((targetVec.normalized - targetRay).magnitude < precision && (targetVec.normalized - targetRay).magnitude > -precision)
                    {
                        coolDownTimePast = coolDownTime;
                        ShootFlag = true;
                    }
                }

                // The beam end is placed reach units from the cannon along the current aim.
                linePos = new Vector3(transform.position.x + targetRay.normalized.x*reach, transform.position.y + targetRay.normalized.y*reach, transform.position.z + targetRay.normalized.z*reach);
                line.SetPosition(1, linePos);
                line.startColor = Color.green;
                line.endColor = Color.green;
                line.startWidth = 0.1f;
                line.endWidth = 0.1f;
                if (targetLocked)
                {
                    var direction = target.position - aim.position;
                    RaycastHit hit;
                    // The mask -5 clears only bit 2, so every other layer is tested, triggers
                    // included; the beam then ends at the hit collider's transform position rather
                    // than at the raw hit point.
                    if (Physics.Raycast(transform.position, direction, out hit, reach, -5, QueryTriggerInteraction.Collide))
                    {
                        line.SetPosition(1, hit.collider.transform.position);
                    }
                }
                // Zeroing z before LookRotation keeps the cannon facing within the XY plane.
                targetRay.z = 0;
                transform.rotation = Quaternion.LookRotation(targetRay);
            }

            // During the armed countdown the beam is redrawn red along the aim that was frozen
            // when the shot was armed.
            if (coolDownTimePast > 0 && !targetLocked)
            {
                Debug.DrawRay(transform.position, targetRay.normalized * 30, Color.red);
                linePos = new Vector3(transform.position.x + targetRay.normalized.x * reach, transform.position.y + targetRay.normalized.y * reach, transform.position.z + targetRay.normalized.z * reach);    
                line.SetPosition(1, linePos);
                line.startColor = Color.red;
                line.endColor = Color.red;
                line.startWidth = 0.1f;
                line.endWidth = 0.1f;
            }

            // A locked cannon never keeps a shot armed, so the Shoot branch below cannot run.
            if (targetLocked)
            {
                ShootFlag = false;
            }

            if(coolDownTimePast <= 0 && ShootFlag && !targetLocked)
            {
                Shoot();
            }

            // A Player whose PlayerController is disabled stops the cannon, but only in unlocked
            // mode.
            if(!targetLocked && !target.gameObject.GetComponent<PlayerController>().enabled) // target.gameObject is dead
            {
                isActive = false;
            }
        }
    }

    /// <summary>
    /// Replaces the target without touching isActive, so the cannon only moves if it was already
    /// active.
    /// </summary>
    public void LockTarget(Transform target)
    {
        this.target = target;
        targetLocked = true;
    }
    public void Unlock()
    {
        targetLocked = false;
    }

    /// <summary>
    /// Clearing ShootFlag first lets aiming resume on the next frame. The ray ignores triggers, and
    /// dir is 1 when the Player is left of the cannon and -1 otherwise; it is passed to Damage with
    /// knockBackForce and damage.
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
        // Only an idle, unlocked cannon takes a Player as target. OnTriggerStay repeats this so a
        // Player who is still inside is picked up again after the cannon went inactive.
        if (!isActive && !targetLocked && col.gameObject.transform.tag == "Player")
        {
            target = col.gameObject.transform;
            isActive = true;
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (!isActive && !targetLocked && col.gameObject.transform.tag == "Player")
        {
            target = col.gameObject.transform;
            isActive = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        // Leaving the trigger deactivates the cannon only while it is unlocked.
        if (isActive && !targetLocked && col.gameObject.transform.tag == "Player")
        {
            isActive = false;
        }
    }
}
