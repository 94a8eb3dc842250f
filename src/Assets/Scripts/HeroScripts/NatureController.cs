/*
 * Drives the punching, gliding, shielding hero on top of PlayerController. BasicATK runs a
 * three-hit combo through NaturePunch, and Update waits punchWait after each hit has landed. After
 * that wait it either chains a queued follow-up punch or ends the combo. Jump spends charges for a
 * ground jump; in the air it starts a timed glide, and FixedUpdate then overrides vertical
 * velocity. A shield raised by ShieldActivate blocks damage from the facing side until the hero
 * jumps, moves or punches.
 */
using UnityEngine;

public class NatureController : PlayerController
{
  
    public float glideTime;
    float glideTimePast;
    public float glideGravity;

    /// <summary>
    /// Seconds to wait after a punch lands before chaining or ending the combo; punchWaitTimePast
    /// accumulates toward it.
    /// </summary>
    public float punchWait;
    public float punchWaitTimePast;

    /// <summary>
    /// Counts down 3, 2, 1 through the combo; 0 is reset to 3 at once.
    /// </summary>
    private int punchCharges;

    public NaturePunch punch;

    /// <summary>
    /// True once the hero has been airborne in a FixedUpdate and false after landing. Jump uses it
    /// to choose between jumping and gliding.
    /// </summary>
    bool fallFlag;
    bool punchFlag;

    /// <summary>
    /// followUp records an attack pressed while a punch was still pending, so it runs after the
    /// wait.
    /// </summary>
    bool canFollowUp;

    bool followUp;

    // Start is called before the first frame update
    protected override void Start()
    {
        punchCharges = 3;

        followUp = false;

        punchFlag = false;

        isShield = false;
        ID = "nature";
        fallFlag = false;
        base.Start();

        inTriggerRange = false;

        anim = gameObject.GetComponent<Animator>();
        anim.SetFloat("runSpeed", 1.5f);

        trace.GetComponent<TrailRenderer>().time = 0;

        direction = 1;

        maxCharges = 2;

        maxGravity = 160;
        minGravity = 80;

        character.isSkill1 = true;
        character.isSkill2 = true;
        character.isSkill3 = true;
        character.weaponState = true;

        glideTimePast = 0;
        glideGravity = 0f;
    }

    // Update is called once per frame

    private void Update()
    {
        // Nothing waits while the punch's hit is still pending; the wait starts once NaturePunch
        // clears isActive.
        if(punch.isActive == false)
        {
            if (punchFlag == true)
            {
                punchWaitTimePast += Time.deltaTime;
                if (punchWaitTimePast >= punchWait)
                {
                    // A queued press chains straight into the next combo step.
                    if(followUp == true)
                    {
                        punchFlag = false;
                        followUp = false;
                        BasicATK();
                    }
                    else
                    {
                        punchFlag = false;
         
                        // No follow-up: the punch layer is dropped and the combo restarts at the
                        // first hit.
                        anim.SetLayerWeight(character.ani.GetLayerIndex("PunchLayer"), 0);
                        anim.SetTrigger("punchEnd");
                        punchCharges = 3;
                    }
                    
                }
            }
        }
        
    }
    protected override void FixedUpdate()
    {
        WhereImStepping();

        // Glide timer counts down and is clamped at zero.
        glideTimePast -= Time.deltaTime;

        if(glideTimePast < 0)
        {
            glideTimePast = 0;
        }

        if(glideTimePast > 0)
        {
            // The glide starts at 0.5 upward and sinks by 0.02 per fixed step, stopping once it
            // reaches -1 or lower (about 75 steps). Example: after 25 steps the vertical speed is
            // 0.
            if (glideGravity > -1)
            {
                glideGravity -= 0.02f;
            }

            body.velocity = new Vector3(body.velocity.x, glideGravity, body.velocity.z);
        }
        else
        {
            // Normal gravity applies only when not gliding.
            Gravity(false);
        }

        if (horizontalVelocity > 0)
        {
            horizontalVelocity -= friction * Time.deltaTime;
            horizontalVelocity = Mathf.Max(0, horizontalVelocity);
        }

        if (horizontalVelocity < 0)
        {
            horizontalVelocity += friction * Time.deltaTime;
            horizontalVelocity = Mathf.Min(0, horizontalVelocity);
        }

        if (IsGrounded() == true || OnSlope() == true)
        {
            if (isJumping == false)
            {
                fallFlag = false;
                character.ani.SetBool("fallStart", false);

                trace.GetComponent<TrailRenderer>().time -= Time.deltaTime * 4;
                // Landing ends any glide.
                glideTimePast = 0f;
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("JumpLoop") || anim.GetCurrentAnimatorStateInfo(0).IsName("DashJump"))
                {
                    anim.SetTrigger("jumpEnd");
                }
                jumpCharges = maxCharges;
                Debug.Log("Teste Grounded");
                // Vertical velocity is zeroed only on flat ground, so slopes keep their vertical
                // component.
                if (!OnSlope())
                {
                    Vector3 velocity = body.velocity;
                    velocity.Set(body.velocity.x, 0, body.velocity.z);
                    body.velocity = velocity;
                }
            }
        }

        if (IsGrounded() == false)//falling
        {
            character.ani.SetBool("fallStart", true);
            fallFlag = true;
            trace.GetComponent<TrailRenderer>().time = 1;
        }

        isGrounded = IsGrounded();

        KnockBackWithForece();
    }
    public override void ShieldActivate()
    {
        isShield = true;
        anim.SetBool("shield", true);
    }
    /// <summary>
    /// On the ground it jumps only if more than one charge is left. Airborne with at least one
    /// charge it glides instead: the charges drop by two, velocity stops, and the glide timer
    /// starts. With no charges left it cancels any glide.
    /// </summary>
    public override void Jump(float force)
    {
        // A jump drops the shield.
        if (jumpCharges > 1 && fallFlag == false)
        {
            isShield = false;
            anim.SetBool("shield", false);

            anim.SetTrigger("jumpStart");
            jumpCharges--;
            base.Jump(force);
        }else if(jumpCharges >= 1 && fallFlag == true)
        {
            jumpCharges -= 2;

            body.velocity = Vector3.zero;
            glideTimePast = glideTime;
            glideGravity = 0.5f;
        }
        else if(jumpCharges <= 0)
        {
            glideTimePast = 0;
        }
    }

    public override void Move(float dir)
    {
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Interact"))
        {
            base.Move(dir, speed + buffSpeed);
        }
        else
        {
            base.Move(dir, 0);
        }
    }

    /// <summary>
    /// Horizontal input drops the shield, except during an Interact animation.
    /// </summary>
    public override void CharMove(float dir)
    {
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Interact"))
        {
            isShield = false;
            anim.SetBool("shield", false);
        }
    }



    /// <summary>
    /// Runs only with the weapon enabled and neither animator layer in Interact. A press while a
    /// punch is pending only queues a follow-up.
    /// </summary>
    public override void BasicATK()
    {
        if (character.weaponState)
        {
            if (!anim.GetCurrentAnimatorStateInfo(1).IsName("Interact"))
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Interact"))
                {
                    if (punchFlag == false)
                    {
                        if (punch.isActive == false)
                        {
                            // Decrement first, then pick the hit. The first and second hits use a
                            // 0.2 s delay, 5 damage and a flat knockback. The third uses a 0.4 s
                            // delay, 8 damage and type 2 (upward knockback), then resets to 3.
                            punchCharges--;
                            if (punchCharges == 2)
                            {
                                Debug.Log("First");
                                punch.Punch(0.3f, 0.2f, 5, 1);
                            }

                            if (punchCharges == 1)
                            {
                                Debug.Log("Seccond");
                                punch.Punch(0.3f, 0.2f, 5, 1);
                            }

                            if (punchCharges == 0)
                            {
                                Debug.Log("Third");
                                punch.Punch(0.3f, 0.4f, 8, 2);
                                punchCharges = 3;
                            }


                            // Starts the wait that Update counts once NaturePunch has dealt the
                            // hit.
                            punchFlag = true;

                            punchWaitTimePast = 0;

                            isShield = false;
                            anim.SetBool("shield", false);
                            anim.SetTrigger("punch");

                            anim.SetLayerWeight(character.ani.GetLayerIndex("PunchLayer"), 1);

                        }
                    }
                    else
                    {
                        followUp = true;
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Blocks only when shielded and the hit's knockBackDir equals the facing direction; a blocked
    /// hit deals no damage and no knockback.
    /// </summary>
    public override void Damage(float knockBack, int knockBackDir, int damage)
    {
        if (knockBackDir == direction && isShield == true)
        {
            anim.SetTrigger("shieldDamage");
        }
        else
        {
            manager.Damage(damage);
            KnockBack(knockBack, knockBackDir);
        }
        
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, transform.localScale);
    }
}
