/*
 * Base for path-following enemies. It holds the target, life and range values, and turns the side
 * the target is on into PathMovement.Move calls that stop within 3 units. Damage applies only
 * while life is positive, so a single hit can push life below zero.
 */
using UnityEngine;

public class Enemy : PathMovement
{
    protected Transform target;
    public GameObject unitFrame;
    protected float life = 20, maxLife = 20, distanceToFound = 18f, distanceToFollow = 25f, dt = 3f;
    public int damage = 1;

    protected override void Start()
    {
        base.Start();
        maxCharges = 1;
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Enemy"), LayerMask.NameToLayer("Enemy"), true);
    }
    protected override void Update()
    {
        base.Update();
    }

    protected void Move()
    {       
        // Mathf.Sign gives 1 when both x values are equal.
        float direction = Mathf.Sign(target.position.x - transform.position.x);
        if (Vector3.Distance(transform.position, target.position) >= 3)
        {
            base.Move(direction);

        }
    }

    public override void Move(float speed)
    {
        float direction = Mathf.Sign(target.position.x - transform.position.x);
        if (Vector3.Distance(transform.position, target.position) >= 3)
        {
            // The horizontal sign is passed alongside the given speed.
            base.Move(direction, speed);

        }       
    }
    protected void Damage()
    {
        if(life > 0)
        {
            life -= 10;
        }
    }

    public void Damage(float damage)
    {
        if (life > 0)
        {
            life -= damage;
        }
    }

    
}
