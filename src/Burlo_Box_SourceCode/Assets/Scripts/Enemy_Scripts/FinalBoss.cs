/*
 * Runs the boss as a timed state machine in FixedUpdate. Each state's first step clears ative and
 * invokes the real action after a delay; the action spawns projectiles, thorns or enemies and
 * schedules ChangeState, which sets ative again and picks the next attack at random. Until a
 * Player is found within distanceToFound it keeps searching, and once the inherited alive flag is
 * cleared it runs the death step and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

/* [BOSS] Basic Boss controller(3 Attack and Death state controlled), 
 * that find a target and launch projectiles.*/

public class FinalBoss : BossController
{
    public enum States
    {
        FINDTARGET,
        PROJECTILE,
        THORNS,
        SPAWNER,
        DEATH
    }


    // boss controller.
    delegate void State();
    /// <summary>
    /// Maps each state to its first step; FixedUpdate calls the entry for currentState only while
    /// ative is true.
    /// </summary>
    private Dictionary<States, State> statesList = new Dictionary<States, State>();

    private float currentTime;
    private int currentAttackCount;
    public float cdBtwnAttacks = 2.0f;

    // target for boss attack
    public float distanceToFound;
    public PlayerController player;
    public Transform playerTarget;

    // Attack - Projectiles - Thorns.
    public GameObject projectilePrefab;
    public GameObject thornPrefab;
    public GameObject enemyPrefab;
    public Transform LaunchPosition;
    public Transform[] ThornsPosition;
    public Transform[] SpawnsPosition;

    // States of boss and collider of body.
    public States currentState;
    private CapsuleCollider budyCollider;
    public bool ative = true;

    void Start()
    {
        currentState = States.FINDTARGET;

        statesList.Add(States.FINDTARGET, PreTarget);
        statesList.Add(States.PROJECTILE, PreProject);
        statesList.Add(States.THORNS, PreThorns);
        statesList.Add(States.SPAWNER, PreSpawn);
        statesList.Add(States.DEATH, PreDeath);

        budyCollider = (CapsuleCollider)gameObject.GetComponent(typeof(CapsuleCollider));

        currentAttackCount = 0;
        currentTime = 0.0f;
        ative = true;
    }

    void FixedUpdate()
    {
        if (alive)
        {
            // ative works as a lock: clearing it in each first step keeps FixedUpdate from
            // scheduling the same Invoke again on every physics tick.
            if (statesList.ContainsKey(currentState) && ative == true)
            {
                statesList[currentState]();
            }
        }
        else
        {
            // Once BossController has cleared alive, this runs PreDeath and then SelfDestroy in
            // the same tick.
            ative = false;
            currentState = States.DEATH;
            statesList[currentState]();
            SelfDestroy();
        }
    }

    void PreSpawn()
    {
        ative = false;
        Invoke("SpawnerState", cdBtwnAttacks);
    }

    void SpawnerState()
    {
        GameObject enemies;
        foreach (Transform TargetObjectTF in SpawnsPosition)
        {
            enemies = Instantiate(enemyPrefab, TargetObjectTF.position, transform.rotation);
        }
        ative = false;
        // Spawned enemies get a fixed 10 seconds before the next attack instead of cdBtwnAttacks.
        Invoke("ChangeState", 10f);
    }

    void PreDeath()
    {
        ative = false;
        Invoke("DeathState", cdBtwnAttacks);
    }

    void DeathState()
    {
        alive = false;
    }

    void PreThorns()
    {
        ative = false;
        Invoke("ThornsState", cdBtwnAttacks);
    }

    void ThornsState()
    {
        GameObject thorn;
        foreach(Transform TargetObjectTF in ThornsPosition)
        {
            thorn = Instantiate(thornPrefab, TargetObjectTF.position, transform.rotation);
        }
            
        ative = false;
        Invoke("ChangeState", cdBtwnAttacks);

    }

    void PreProject()
    {
        ative = false;
        // Fixed 2-second windup here rather than cdBtwnAttacks.
        Invoke("ProjectileState", 2f);
    }

    void ProjectileState()
    {
        GameObject bulletL = Instantiate(projectilePrefab, LaunchPosition.position, transform.rotation);
        // Fires at a fixed 50-degree launch angle toward the found player.
        bulletL.GetComponent<BossProjectile> ().Launch(playerTarget, 50.0f);
        ative = false;
        Invoke("ChangeState", cdBtwnAttacks);
    }

    void PreTarget()
    {
        ative = false;
        Invoke("FindTargetState", 0f);
    }

    void FindTargetState()
    {
        // The sphere is centred one unit above the boss; each Player-tagged hit becomes the target
        // and schedules ChangeState after cdBtwnAttacks.
        Collider[] hits = Physics.OverlapSphere(transform.position + Vector3.up, distanceToFound);
        foreach (Collider hit in hits)
        {
            if (hit.transform.CompareTag("Player"))
            {
                playerTarget = hit.transform;
                player = hit.GetComponent(typeof(PlayerController)) as PlayerController;
                ative = false;
                Invoke("ChangeState", cdBtwnAttacks);
            }
        }

        // Without a target, the search reschedules itself with no delay until a Player comes into
        // range.
        if (playerTarget == null)
        {
            Invoke("FindTargetState", 0f);
        }
    }

    // [BOSS] ChangeState
    void ChangeState()
    {
        if (alive)
        {
            ative = true;
            // The int overload excludes the upper bound, so this yields 1 to 3, meaning
            // PROJECTILE, THORNS or SPAWNER; FINDTARGET runs only from Start and DEATH only from
            // the branch below.
            currentAttackCount = Random.Range(1, 4);
            currentState = (States)currentAttackCount;
        }
        else
        {
            ative = true;
            currentAttackCount = 4;
            currentState = (States)currentAttackCount;
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, distanceToFound);
    }
}
