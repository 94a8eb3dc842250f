/*
 * Drives the dashing, double-jumping, shooting hero on top of PlayerController. FixedUpdate
 * handles the physics. It counts down the dash cooldown and decays horizontalVelocity through
 * friction. While that velocity is nonzero it treats the hero as dashing: gravity is skipped and
 * collisions with enemies are off. Update runs aim each frame; aim turns the lookDir1/lookDir2
 * inputs into an animator "shootDir" angle and blends the shooting layer in and out. BasicATK then
 * reads that same angle to spawn and aim a bullet.
 */
using UnityEngine;

public class AdaController : PlayerController
{
    public GameObject bullet;
    public GameObject bulletPosit1;
    public GameObject bulletPosit2;


    /// <summary>
    /// Dash cooldown in seconds; dashTime counts down from it after each dash.
    /// </summary>
    public float initialDashTime = 0.5f;
    public float dashTime;

    /// <summary>
    /// Set true by FixedUpdate once dashTime reaches zero, and consumed by MoveWithForce.
    /// </summary>
    bool canDash;

    /// <summary>
    /// Set by BasicATK so that the next aim call with a horizontal look input keeps the shooting
    /// pose alive.
    /// </summary>
    bool bulletFlag;

    bool onDash;


    /// <summary>
    /// Seconds the shooting layer stays blended in after the last shot or aim input; lookTimePast
    /// is the running countdown.
    /// </summary>
    public float lookTime;
    float lookTimePast;

    /// <summary>
    /// Current weight of the "Ada_Shoot" animator layer, clamped to 0..1 in aim.
    /// </summary>
    float layerWeapon;

    private TrailRenderer trail;

    // Start is called before the first frame update
    protected override void Start()
    {
        ID = "ada";
        this.trail = GetComponent<TrailRenderer>();
        // Starts the trail hidden. FixedUpdate shows it while airborne and fades it on the ground.
        this.trace.GetComponent<TrailRenderer>().time = 0;
        base.Start();

        bulletFlag = false;

        inTriggerRange = false;

        anim = gameObject.GetComponent<Animator>();
        anim.SetFloat("runSpeed", 1.5f);
        direction = 1;

        lookTimePast = lookTime;

        maxCharges = 2;

        // Passed to the base Gravity handling; what they control is defined in PlayerController.
        maxGravity = 160;
        minGravity = 80;

        dashTime = initialDashTime;

        layerWeapon = 0;

        onDash = false;

        character.isSkill1 = true;
        character.isSkill2 = true;
        character.isSkill3 = true;
        character.weaponState = true;
    }

    protected override void FixedUpdate()
    {
        WhereImStepping();

        // A double jump exists only while skill 2 is enabled; otherwise the hero has one jump.
        if (character.isSkill2)
        {
            maxCharges = 2;
        }
        else
        {
            maxCharges = 1;
        }

        if(dashTime > 0)
        {
            dashTime -= 1 * Time.deltaTime;
        }
        else
        {
            canDash = true;
        }

        if(!onDash)
        {
            Gravity();
        }

        // Friction moves horizontalVelocity toward zero and clamps it, so it never overshoots into
        // the opposite sign.
        if(horizontalVelocity > 0)
        {
            horizontalVelocity -= friction * Time.deltaTime;
            horizontalVelocity = Mathf.Max(0, horizontalVelocity);
        }

        if(horizontalVelocity < 0)
        {
            horizontalVelocity += friction * Time.deltaTime;
            horizontalVelocity = Mathf.Min(0, horizontalVelocity);
        }


        // Any remaining horizontal push counts as a dash: vertical motion is cancelled so the dash
        // stays level.
        if (horizontalVelocity != 0)
        {
            verticalVelocity = 0;

            Vector3 velocity = body.velocity;

            velocity.Set(body.velocity.x, 0, body.velocity.z);
            body.velocity = velocity;

            onDash = true;
        }
        else
        {
            onDash = false;
        }

        if (IsGrounded() == true || OnSlope() == true)
        {
            // Landing refills jump charges and fades the trail four times faster than real time.
            if (isJumping == false)
            {
                character.ani.SetBool("fallStart", false);

                trace.GetComponent<TrailRenderer>().time -= Time.deltaTime * 4;

                if (anim.GetCurrentAnimatorStateInfo(0).IsName("JumpLoop") || anim.GetCurrentAnimatorStateInfo(0).IsName("DashJump"))
                {
                    anim.SetTrigger("jumpEnd");
                }
                jumpCharges = maxCharges;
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

            trace.GetComponent<TrailRenderer>().time = 1;
        }

        // Player and Enemy layers ignore each other only while dashing, letting the hero pass
        // through enemies.
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"), onDash);

        isGrounded = IsGrounded();

        KnockBackWithForece();
    }

    void Update()
    {
        aim();
    }

    /// <summary>
    /// Picks the aim angle from this frame's look inputs, then resets them. The input code must set
    /// lookDir1/lookDir2 again before each Update, or aim falls back to the (-1, 0) default.
    /// </summary>
    void aim()
    {
        anim.SetInteger("shootDir", 90);

        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Interact"))
        {
            // Both look values zero aims straight up (180). lookDir2 of 1 aims diagonally (135).
            // Anything else keeps the horizontal 90 set above.
            if (lookDir1 == 0 && lookDir2 == 0) 
            {
                anim.SetInteger("shootDir", 180);
                lookTimePast = lookTime;
            }
            if (lookDir1 == 0 && lookDir2 == 1)
            {
                anim.SetInteger("shootDir", 135);
                lookTimePast = lookTime;
            }
            if (lookDir1 != 0 && bulletFlag == true)
            {
                lookTimePast = lookTime;
                bulletFlag = false;
            }
            
        }

        // Example: the weight rises at 7 per second, so from 0 it reaches 1 in about 0.14 s. It
        // falls at 15 per second, dropping from 1 to 0 in about 0.07 s once the look timer runs
        // out.
        lookTimePast -= Time.deltaTime;

        if (lookTimePast > 0)
        {
            layerWeapon += Time.deltaTime * 7;
        }
        else
        {
            layerWeapon -= Time.deltaTime * 15;
            // Set on every frame while the timer has expired, not only once.
            anim.SetTrigger("shootBack");
        }

        if (layerWeapon > 1)
        {
            layerWeapon = 1;
        }

        if (layerWeapon < 0)
        {
            layerWeapon = 0;
        }

        character.ani.SetLayerWeight(character.ani.GetLayerIndex("Ada_Shoot"), layerWeapon);

        lookDir1 = -1;
        lookDir2 = 0;
    }

    /// <summary>
    /// Dashes only when the cooldown has elapsed, then restarts it. During an Interact animation
    /// the dash is refused and canDash cleared; FixedUpdate sets it again while dashTime is at or
    /// below zero.
    /// </summary>
    public override void MoveWithForce(float force)
    {
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Interact"))
        {
            if (canDash)
            {
                character.ani.SetTrigger("dashStart");
                
                base.MoveWithForce(force);
                
                canDash = false;
                
                dashTime = initialDashTime;
            }
        }
        else
        {
            canDash = false;
        }
    }

    /// <summary>
    /// Each jump spends one charge. Charges are refilled to maxCharges only on landing.
    /// </summary>
    public override void Jump(float force)
    {
        if (jumpCharges > 0)
        {
            anim.SetTrigger("jumpStart");
            jumpCharges--;
            base.Jump(force);
        }
    }

    public override void Move(float dir)
    {
        // During an Interact animation the base Move still runs, but with zero speed.
        if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Interact"))
        {
            base.Move(dir, speed + buffSpeed);
        }
        else
        {
            base.Move(dir, 0);
        }
    }

    public override void CharMove(float dir)
    {
        if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Interact"))
        {

        }
    }

    /// <summary>
    /// Picks the muzzle from the layer-1 attack state: the AttackLeft states fire from
    /// bulletPosit2, all others from bulletPosit1. The angle maps 90 to horizontal, 135 to a 45°
    /// upward diagonal and 180 to straight up, mirrored by facing. If direction is 0 or the angle
    /// is none of these, the bullet's direction is left unset.
    /// </summary>
    protected void Shoot(int shootDir)
    {

        GameObject newBullet;

        if (anim.GetCurrentAnimatorStateInfo(1).IsName("AttackLeft90") || 
            anim.GetCurrentAnimatorStateInfo(1).IsName("AttackLeft135") ||
            anim.GetCurrentAnimatorStateInfo(1).IsName("AttackLeft180"))
        {
            Debug.Log("posit1");
            newBullet = Instantiate(bullet, bulletPosit2.transform.position, transform.rotation);
            newBullet.GetComponent<Bullet>().origin = bulletPosit2.transform.position;
        }
        else
        {
            newBullet = Instantiate(bullet, bulletPosit1.transform.position, transform.rotation);
            newBullet.GetComponent<Bullet>().origin = bulletPosit1.transform.position;
        }

        newBullet.GetComponent<Bullet>().damage = 1 + buffDamage;

        if (direction > 0)
        {
            if (shootDir == 90)
            {
                newBullet.GetComponent<Bullet>().direction = new Vector3(1, 0, 0).normalized;
            }

            if (shootDir == 135)
            {
                newBullet.GetComponent<Bullet>().direction = new Vector3(1, 1, 0).normalized;
            }

            if (shootDir == 180)
            {
                newBullet.GetComponent<Bullet>().direction = new Vector3(0, 1, 0).normalized;
            }
        }
        if (direction < 0)
        {
            if (shootDir == 90)
            {
                newBullet.GetComponent<Bullet>().direction = new Vector3(-1, 0, 0).normalized;
            }

            if (shootDir == 135)
            {
                newBullet.GetComponent<Bullet>().direction = new Vector3(-1, 1, 0).normalized;
            }

            if (shootDir == 180)
            {
                newBullet.GetComponent<Bullet>().direction = new Vector3(0, 1, 0).normalized;
            }
        }
    }

    public override void BasicATK()
    {
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Interact"))
        {
            // Uses the angle aim wrote to the animator most recently.
            Shoot(anim.GetInteger("shootDir"));
            anim.SetTrigger("shoot");
            lookTimePast = lookTime;
            bulletFlag = true;
        }
    }

    /// <summary>
    /// Always takes knockback and damage; this hero has no blocking check.
    /// </summary>
    public override void Damage(float knockBack, int knockBackDir, int damage)
    {
        KnockBack(knockBack, knockBackDir);
        manager.Damage(damage);
    }
}
