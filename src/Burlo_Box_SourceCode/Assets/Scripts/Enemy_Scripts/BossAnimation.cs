/*
 * Drives the boss Animator from FinalBoss's currentState each LateUpdate, setting the Idle, Shoot,
 * Thorns or Summon trigger, or for DEATH clearing Alive and firing Death; FinalBoss must be on the
 * same object.
 */
using UnityEngine;

public class BossAnimation : MonoBehaviour
{
    Animator anim;
    FinalBoss boss;
    BossController boss_Controller;
    bool gameOver;
    bool ative = true;

    // Start is called before the first frame update
    void Start()
    {
        // gets.
        boss_Controller = (BossController)gameObject.GetComponent(typeof(BossController));
        boss = (FinalBoss)gameObject.GetComponent(typeof(FinalBoss));
        anim = GetComponent<Animator>();
    }

    void LateUpdate()
    {
        if (!gameOver)
        {
            ChangeAnim();
        }
    }

    void SummonState()
    {
        anim.SetTrigger("Summon");
    }

    void ThornsState()
    {
        anim.SetTrigger("Thorns");
    }

    void ShootState()
    {
        anim.SetTrigger("Shoot");
    }

    void IdleState()
    {
        anim.SetTrigger("Idle");
    }

    void DeathState()
    {
        anim.SetBool("Alive" , false);
        anim.SetTrigger("Death");
    }

    void ChangeAnim()
    {
        // FinalBoss clears ative as soon as FixedUpdate runs a state's first step, so triggers are
        // set only while a newly chosen state waits to start.
        if (boss.ative)
        {
            switch ((int)boss.currentState)
            {
                case (int)FinalBoss.States.FINDTARGET:
                    IdleState();
                    break;
                case (int)FinalBoss.States.PROJECTILE:
                    ShootState();
                    break;
                case (int)FinalBoss.States.THORNS:
                    ThornsState();
                    break;
                case (int)FinalBoss.States.SPAWNER:
                    SummonState();
                    break;
                case (int)FinalBoss.States.DEATH:
                    DeathState();
                    break;
                // Any value outside the five states falls back to Idle.
                default:
                    IdleState();
                    break;
            }
        }
    }


}
