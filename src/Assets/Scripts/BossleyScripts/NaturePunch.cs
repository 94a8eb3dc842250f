/*
 * Delivers a delayed melee hit. Punch arms the state and sets a delay and an active time. Update
 * counts the delay down, then runs one box overlap against m_LayerMask and damages each enemy,
 * boss or breakable wall it finds. It then counts the active time down before going idle. isActive
 * is cleared once the hit is dealt, so callers can poll it to learn that the strike has landed.
 */
using UnityEngine;

public class NaturePunch : MonoBehaviour
{
    /// <summary>
    /// Read in Start and disabled there; the hit itself is found by Physics.OverlapBox, not by this
    /// collider's contacts.
    /// </summary>
    Collider col;

    /// <summary>
    /// Reference point for knockback direction: enemies are pushed away from this transform's x
    /// position.
    /// </summary>
    public Transform nature;

    public float punchTime;
    float punchTimePast;

    public float delayTime;
    float delayTimePast;

    public int damage;

    public int punchType;

    /// <summary>
    /// isActive is true from Punch until the overlap runs, so it stays true through the delay.
    /// </summary>
    public bool activate;
    public bool isActive;

    public LayerMask m_LayerMask;

    /// <summary>
    /// True while the pre-hit delay is running; false once the hit has been dealt and the active
    /// time is counting.
    /// </summary>
    bool delayFlag;
    bool punch = false;

    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider>();
        isActive = false;
        col.enabled = false;
        col.isTrigger = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (punch == true)
        {
            // Only one of the two timers runs at a time, chosen by delayFlag.
            if (delayTimePast > 0 && delayFlag == true)
            { 
                delayTimePast -= Time.deltaTime;
            }

            if (punchTimePast > 0 && delayFlag == false)
            {
                punchTimePast -= Time.deltaTime;
            }

            // Fires on the first frame the delay reaches zero. Example: Punch(0.3f, 0.2f, 5, 1)
            // hits about 0.2 s after the call, then stays busy about 0.3 s more.
            if (delayTimePast <= 0 && delayFlag == true && isActive == true)
            {
                delayFlag = false;
                punchTimePast = punchTime;

                isActive = false;

                // The box is centred on this object, uses transform.localScale as its half extents
                // and has no rotation.
                Collider []colliders = Physics.OverlapBox(gameObject.transform.position, transform.localScale, Quaternion.identity, m_LayerMask);

                foreach (Collider c in colliders)
                {
                    // Enemies only take damage through a non-trigger collider, so trigger volumes
                    // on the same enemy do not cause a second hit.
                    if (c.gameObject.transform.tag == "Enemy" && c.isTrigger == false)
                    {
                        int dir = 0;

                        // An enemy left of the hero gets dir 1 and the knock vector (-1, ...), so
                        // it is pushed further left.
                        if (c.gameObject.transform.position.x < nature.position.x)
                        {
                            dir = 1; 
                        }
                        else
                        {
                            dir = -1;
                        }

                        // Type 1 knocks back flat. Any other type adds a 0.6 upward component,
                        // which gives a launching hit.
                        if (punchType == 1)
                        {
                            c.gameObject.GetComponent<EnemyController>().TakeDamage(30, dir, damage, new Vector3(-dir, 0, 0));
                        }
                        else
                        {
                            c.gameObject.GetComponent<EnemyController>().TakeDamage(30, dir, damage, new Vector3(-dir, 0.6f, 0)); ;
                        }
                    }
                    else if (c.gameObject.transform.tag == "Boss")
                    {
                        c.gameObject.GetComponent<BossController>().TakeDamage(damage);
                    }else if (c.gameObject.CompareTag("BreakebleWall"))
                    {
                        c.gameObject.GetComponent<BreakebleWall>().TakeDamage(damage);
                    }
                }

            }

            // Only after the hit and the active time have passed does the punch go idle, so a new
            // Punch call during it restarts everything.
            if (punchTimePast <= 0 && delayFlag == false)
            {
                punch = false;
            }
        }
        

    }
    
    /// <summary>
    /// Overwrites any punch in progress. The delay timer is reset here; the active timer is only
    /// loaded when the hit fires.
    /// </summary>
    public void Punch(float time, float delay, int punchDamage, int type)
    {
        punch = true;
        punchTime = time;
        isActive = true;
        delayTime = delay;
        delayTimePast = delayTime;
        delayFlag = true;
        damage = punchDamage;
        punchType = type;
    }

    /// <summary>
    /// Draws the box with transform.localScale as its full size, in the editor only.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.gray;
        Gizmos.DrawWireCube(transform.position, transform.localScale);
    }
}
