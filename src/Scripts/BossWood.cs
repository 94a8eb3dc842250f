/*
 * A boss whose states run from Update only while playerReach is true, and only once a
 * Player-tagged target has been found. Each state method sets the bool flags that Update copies to
 * Animator parameters every frame. The cycle is: walk until within distanceToAttack, count 0.5 s
 * in PREATTACK, then ATTACK. At zero life it shows a win message and loads EndScreen. While
 * playerReach is set, Update also creates a unit frame once and drains its bar toward
 * life/maxLife.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DuloGames.UI;


public class BossWood : Enemy
{
    private delegate void State();
    public enum States { IDLE, WALK, PREATTACK, ATTACK, DEATH }
    /// <summary>
    /// playerReach gates both the state machine and the life bar.
    /// </summary>
    public bool walk,idle, preAttack, attack,playerReach;
    public float distanceToAttack = 6f;

    private BoxCollider attackArea;
    private bool playerOnArea;
    /// <summary>
    /// This timer is shared by WalkState, PreAttackState, AttackState and Attack.
    /// </summary>
    private float attackTime;
    private Animator animator;
    private Dictionary<States, State> statesList = new Dictionary<States, State>();
    public States currentState;

    public GameObject canvas, newUnitFrame;
    [SerializeField]
    protected GameObject lifeBar;

    protected override void Start()
    {
        base.Start();
        attackArea = GetComponent<BoxCollider>();

        statesList.Add(States.IDLE, IdleState);
        statesList.Add(States.WALK, WalkState);
        statesList.Add(States.PREATTACK, PreAttackState);
        statesList.Add(States.ATTACK, AttackState);
        statesList.Add(States.DEATH, DeathState);
        animator = GetComponent<Animator>();
        attackTime = 0.5f;
        playerReach = false;
        damage = 2;
        // Matches the base maxLife of 20, so the bar starts at 20/20 = 1.
        life = 20f;
        canvas = GameObject.Find("Canvas");
    }
    protected override void Update()
    {
        base.Update();
        // Searches by tag every frame until found. GetCurve also runs on each of those frames.
        if (!target)
        {
            GameObject FindTarget = GameObject.FindGameObjectWithTag("Player"); 
            if (FindTarget)
            {
                target = FindTarget.transform;
            }
            GetCurve();
        }        

        if (playerReach)
        {
            if (life <= 0)
            {
                currentState = BossWood.States.DEATH;              
                Notification.ShowMessage(string.Empty, "Você ganhou!", 1.5f);
                SceneManager.LoadScene("EndScreen");
            }
            // The target check guards the states that read target.position.
            if (statesList.ContainsKey(currentState) && target)
            {
                statesList[currentState]();
            }
        }
        // The flags are pushed even while the state machine is gated.
        animator.SetBool("idle", idle);
        animator.SetBool("walk", walk);
        animator.SetBool("preAttack", preAttack);
        animator.SetBool("attack", attack);


        if (playerReach)
        {
            if (newUnitFrame == null)
            {
                // Parented under the first Canvas found by type, not under the canvas field.
                newUnitFrame = Instantiate(unitFrame, FindObjectOfType<Canvas>().transform, false);
                newUnitFrame.SetActive(true);
                lifeBar = newUnitFrame.GetComponentInChildren<UIProgressBar>().gameObject;
                lifeBar.GetComponent<UIProgressBar>().fillAmount = life / maxLife;

            }
            else if (lifeBar.GetComponent<UIProgressBar>().fillAmount > life / maxLife)
            {
                lifeBar.GetComponent<UIProgressBar>().fillAmount -= Time.deltaTime * 0.5f;
                if (lifeBar.GetComponent<UIProgressBar>().fillAmount < life / maxLife)
                {
                    lifeBar.GetComponent<UIProgressBar>().fillAmount = life / maxLife;
                }
            }
        }
    }

    private void IdleState() 
    {
        // idle is cleared in the same call, so the animator never sees it set.
        idle = true;
        currentState = States.WALK;
        idle = false;
        walk = true;
    }

    private void WalkState() 
    {
        // Enemy.Move steps only when the target is at least 3 units away.
        Move();
        attackTime -= (1 * Time.deltaTime);

        if (Vector3.Distance(transform.position, target.position) <= distanceToAttack)
        {
            walk = false;
            preAttack = true;
            currentState = States.PREATTACK; 
            // Reaching range always restarts the 0.5 s wind-up.
            attackTime = 0.5f;
        }
    }

    private void PreAttackState() 
    {
        attackTime -= (1 * Time.deltaTime);

        if (Vector3.Distance(transform.position, target.position) > distanceToAttack)
        {
            preAttack = false;
            walk = true;
            currentState = States.WALK;
        }
        else if(attackTime <= 0)
        {
            currentState = States.ATTACK;
            attack = true;
            preAttack = false;
        }
    }

    private void AttackState() 
    {
        // Goes back only after something sets attackTime positive again, as Attack does with 0.5.
        if (attackTime > 0)
        {
            currentState = States.PREATTACK;
            preAttack = true;
            attack = false;
        }
    }

    private void DeathState() 
    {
        idle = false;
        walk = false;
        preAttack = false;
        attack = false;
    }

    private void Attack()
    {
        if (playerOnArea)
        {
            target.GetComponent<PlayerController>().OnHit(gameObject);
        }
        attackTime = 0.5f;
    }
    private void OnTriggerEnter(Collider other)
    {
        // Expects the player's colliders to be children of the Player-tagged object.
        if (other.transform.parent && other.transform.parent.tag == "Player")
        {
            playerOnArea = true;
            Debug.Log("Player entrou");
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.parent && other.transform.parent.tag == "Player")
        {
            playerOnArea = false;
            Debug.Log("Player saiu");
        }
    }
}
