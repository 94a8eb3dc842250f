/*
 * Base boss health: each TakeDamage spawns damageEffect, subtracts damage while HP is above 0, and
 * once HP is below 1, such as 0.5, clears alive and loads the EndScreen scene; SelfDestroy spawns
 * deathEffect and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BossController : MonoBehaviour
{
    public GameObject deathEffect;
    public GameObject damageEffect;
    public float HP = 1000f;
    public float cdDestroy = 10f;
    protected bool alive = true;

    public void TakeDamage(float damage)
    {
        Instantiate(damageEffect, transform.position, transform.rotation);
        if (HP > 0)
        {
            HP -= damage;
            Death();
        }
    }
    protected void Death()
    {
        if (HP < 1)
        {
            alive = false;
            SceneManager.LoadScene("EndScreen");
        }
    }
    protected void SelfDestroy()
    {
        Instantiate(deathEffect, transform.position, transform.rotation);
        Destroy(gameObject);
    }

}
