/*
 * A ground enemy whose behaviour is a state machine: FixedUpdate first lets the base class apply
 * any pending knockback, forces DEATH once life is gone, and then runs the method stored for
 * currentState. IDLE scans a sphere for the player and moves to FOLLOW only when a sight ray
 * reaches them. FOLLOW probes for walls and drops ahead and picks PREATTACK, PREJUMP or IDLE.
 * PREJUMP waits 0.1 s in a coroutine before JUMP, and JUMP aims at the nearer top edge of whatever
 * the player stands on. The checkTime countdown is shared by IdleState and FoundPlayer, so the
 * scan runs at most every 0.3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBatedor : EnemyController
{
    private delegate void State();
    public enum States { IDLE, FOLLOW, PREATTACK, ATTACK, PREJUMP, JUMP, DEATH }
    
    public PlayerController player;

    /// <summary>
    /// The first scan waits 0.5 s. After that, each scan resets this to 0.3.
    /// </summary>
    private float checkTime = 0.5f;
    /// <summary>
    /// canJump is armed when the path ahead is open and has floor, and consumed at a wall with no
    /// floor. isWaiting keeps PreJumpState from starting a coroutine every step. alive makes the
    /// death handling run once.
    /// </summary>
    private bool canJump, isWaiting, alive = true; 

    private CapsuleCollider budyCollider;
    private Dictionary<States, State> statesList = new Dictionary<States, State>();  

    public States currentState;
    
    // Start is called before the first frame update
    void Start()
    {
        // Start overrides any currentState set in the inspector.
        currentState = States.IDLE;

        statesList.Add(States.IDLE, IdleState);
        statesList.Add(States.FOLLOW, FollowState);
        statesList.Add(States.PREATTACK, PreAttackState);
        statesList.Add(States.ATTACK, AttackState);
        statesList.Add(States.PREJUMP, PreJumpState);
        statesList.Add(States.JUMP, JumpState);
        statesList.Add(States.DEATH, DeathState);

        budyCollider = gameObject.GetComponent<CapsuleCollider>();
        playerOnArea = false;
        // Replaces the base 1.5 s, so the first attack comes 0.5 s into PREATTACK. After that, the
        // base Attack resets it to cooldownAttack.
        cdAttackTime = 0.5f;
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // Life is lowered by TakeDamage in the base class. Once DeathState clears alive, this
        // check stops firing.
        if (life <= 0 && alive)
        {
            currentState = States.DEATH;
        }

        if (statesList.ContainsKey(currentState))
        {
            // A state method may assign currentState; the new state runs on the next physics step.
            statesList[currentState]();
        }
    }

    private void IdleState()
    {
        checkTime -= Time.fixedDeltaTime;
        if (checkTime <= 0)
        {
            checkTime = 0.3f;
            // The sphere is centred one unit above the pivot, with radius distanceToFound (18 by
            // default).
            Collider[] colls = Physics.OverlapSphere(transform.position + Vector3.up, distanceToFound);

            foreach (Collider coll in colls)
            {
                if (coll.transform.CompareTag("Player"))
                {
                    target = coll.transform;
                    player = coll.GetComponent(typeof(PlayerController)) as PlayerController;
                    // The origin is lifted one unit while the direction is pivot to pivot, so the
                    // ray runs parallel to that line, one unit higher.
                    Ray ray = new Ray(transform.position + Vector3.up, target.transform.position - transform.position);
                    Debug.DrawRay(ray.origin, ray.direction * distanceToFollow, Color.green);
                    RaycastHit hit;
                    // The ray is shorter than the follow range, for example 25 - 3 = 22 by
                    // default. If nothing is hit, hit.transform stays null and the check below
                    // fails.
                    Physics.Raycast(ray, out hit, distanceToFollow - 3);
                    if (hit.transform && hit.transform.CompareTag("Player"))
                    {
                        currentState = States.FOLLOW;
                    }
                }
            }
        }
    }

    private void FollowState()
    {
        // Starts 0.3 ahead and 3 up, then angles forward and down for 17 units. direction is set
        // only by EnemyMove, so before the first move it is 0 and this ray points straight down.
        Ray rayWall = new Ray(new Vector3(transform.position.x + 0.3f * direction, transform.position.y + 3, transform.position.z), new Vector3(direction, -0.35f, 0));
        Debug.DrawRay(rayWall.origin, rayWall.direction * 17f, Color.magenta);
        RaycastHit hitWall;
        Physics.Raycast(rayWall, out hitWall, 17f);

        // Looks 2 units down from a point 5 ahead and 1 up. A miss means there is no floor there.
        Ray rayCheckFall = new Ray(transform.position +  new Vector3(5 * direction, 1, 0), Vector3.down );
        Debug.DrawRay(rayCheckFall.origin, rayCheckFall.direction * 2f, Color.black);
        RaycastHit hitFall;
        Physics.Raycast(rayCheckFall, out hitFall, 2f);

        if (hitWall.transform == null && hitFall.transform != null)
        {
            canJump = true;
        }

        // Jumps only when the target is higher. Otherwise it keeps walking.
        if (hitWall.transform && canJump && hitFall.transform == null)
        {
            canJump = false;
            if (target.transform.position.y > transform.position.y)
            {
                Jump();
                isWaiting = false;
                currentState = States.PREJUMP;
            }
            else
            {
                EnemyMove();
            }
        }
        // This sight check runs even after the jump branch, so the state it assigns can replace
        // the PREJUMP set above.
        Ray ray = new Ray(transform.position +Vector3.up, target.transform.position - transform.position);
        Debug.DrawRay(ray.origin, ray.direction * distanceToFollow, Color.blue);
        RaycastHit hit;
        Physics.Raycast(ray, out hit, distanceToFollow);
        

        // The player within distanceToAttack leads to PREATTACK; otherwise the enemy walks. A
        // Plataform blocker leads to PREJUMP, any other blocker gets one move and then IDLE, and
        // no hit leads to IDLE.
        if (hit.transform && hit.transform.CompareTag("Player"))
        {
            if (hit.transform.CompareTag("Player") && hit.distance < distanceToAttack)
            {
                currentState = States.PREATTACK;
            }
            else if(hit.distance >= distanceToFollow)
            {
                currentState = States.IDLE;
            }            
            else
            {
                EnemyMove();
            }
        }
        else if (hit.transform && hit.transform.CompareTag("Plataform"))
        {

            isWaiting = false;
            currentState = States.PREJUMP;
        }
        else if (hit.transform && hit.transform.tag != "Player")
        {
            EnemyMove();
            currentState = States.IDLE;
        }
        else if (!hit.transform)
        {
            currentState = States.IDLE;
        }
    }

    private void PreAttackState()
    {
        // Leaving range below does not reset this timer, so the countdown resumes from where it
        // stopped.
        cdAttackTime -= (1 * Time.fixedDeltaTime);
        if (cdAttackTime <= 0)
        {
            currentState = States.ATTACK;
        }
        else if (Vector3.Distance(transform.position, target.position) > distanceToAttack)
        {
            currentState = States.FOLLOW;
        }
    }

    private void AttackState()
    {
        // Sets velocity to (0, -9.81 * 2, 0) with the defaults, which stops horizontal motion
        // while attacking.
        ApllyGravityForce();
        // Attack hurts the player only when playerOnArea is set. It always resets cdAttackTime to
        // cooldownAttack (0.7 by default), so the check below returns to PREATTACK.
        Attack();
        if (cdAttackTime > 0)
        {
            currentState = States.PREATTACK;
        }
        
    }

    private void PreJumpState()
    {
        if (!isWaiting)
        {
            StartCoroutine(WaitToJump());
        }
    }

    private void JumpState()
    {
        isWaiting = false;





        // Uses the bounds of the surface the player stands on.
        if (player.wherePlayerAreStepping != null)
        {
            // maxX and minX are the right and left ends of that surface's top, placed at the
            // enemy's z.
            Vector3 maxX = new Vector3(player.wherePlayerAreStepping.bounds.max.x, player.wherePlayerAreStepping.bounds.max.y, transform.position.z);
            Vector3 minX = new Vector3(player.wherePlayerAreStepping.bounds.min.x, player.wherePlayerAreStepping.bounds.max.y, transform.position.z);

            

            // When both edges are equally far, neither branch runs and only FoundPlayer acts.
            if (Vector3.Distance(maxX, transform.position) > Vector3.Distance(minX, transform.position))
            {
                // Example: the enemy is at (0,0) and the surface spans x 10 to 20 with top y = 4.
                // minX is about 10.8 away, which is at most 15, so it jumps there if grounded and
                // the player is farther.
                if (Vector3.Distance(minX, transform.position) < Vector3.Distance(target.position, transform.position))
                {
                    if (Vector3.Distance(minX, transform.position) <= 15f)
                    {
                        if (IsGrounded())
                        {
                            isWaiting = false;
                            currentState = States.PREJUMP;
                            // Going back to PREJUMP with isWaiting cleared means JUMP is evaluated
                            // again 0.1 s later.
                            Jump(minX);
                        }
                    }
                    else
                    {
                        EnemyMove();
                    }
                }
                else
                {
                    EnemyMove();
                }
            }
            else if (Vector3.Distance(maxX, transform.position) < Vector3.Distance(minX, transform.position))
            {
                if (Vector3.Distance(maxX, transform.position) < Vector3.Distance(target.position, transform.position))
                {
                    if (Vector3.Distance(maxX, transform.position) <= 15f)
                    {
                        if (IsGrounded())
                        {
                            isWaiting = false;
                            currentState = States.PREJUMP;
                            Jump(maxX);
                        }
                    }
                    else
                    {
                        EnemyMove();
                    }
                }
                else
                {
                    EnemyMove();
                }
            }
        }
        // Runs on every JUMP step. Its rescan can replace the state set above with FOLLOW or IDLE.
        FoundPlayer();
    }

    private void DeathState()
    {
        ApllyGravityForce();

        if (alive)
        {
            // Flips the collider's enabled flag, once.
            budyCollider.enabled = !budyCollider.enabled;
            alive = false;
            // Death schedules SelfDestroy after cdDestroy when life is below 1.
            Death();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.transform.tag == "Player")
        {
        }
    }

    /// <summary>
    /// The same scan as IdleState, but it also returns to IDLE when the sight ray misses. If
    /// several colliders carry the Player tag, the last one checked wins.
    /// </summary>
    private void FoundPlayer()
    {
        checkTime -= Time.fixedDeltaTime;
        if (checkTime <= 0)
        {
            checkTime = 0.3f;
            Collider[] colls = Physics.OverlapSphere(transform.position + Vector3.up, distanceToFound);
            
            foreach (Collider coll in colls)
            {
                if (coll.transform.CompareTag("Player"))
                {
                    target = coll.transform;
                    player = coll.GetComponent(typeof(PlayerController)) as PlayerController;
                    Ray ray = new Ray(transform.position +Vector3.up, target.transform.position - transform.position);
                    Debug.DrawRay(ray.origin, ray.direction * distanceToFollow, Color.green);
                    RaycastHit hit;
                    Physics.Raycast(ray, out hit, distanceToFollow - 3);
                    if (hit.transform && hit.transform.CompareTag("Player"))
                    {
                        currentState = States.FOLLOW;
                    }
                    else
                    {
                        currentState = States.IDLE;
                    }

                }
                    
            }
        }
    }

    IEnumerator WaitToJump()
    {
        isWaiting = true;
        // The wait uses scaled time. JUMP is then set regardless of the current state.
        yield return new WaitForSeconds(0.1f);
        currentState = States.JUMP;

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // playerOnArea is read by the base Attack. The tag is checked on the entering collider
            // itself.
            playerOnArea = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            playerOnArea = false;
        }
    }
}
