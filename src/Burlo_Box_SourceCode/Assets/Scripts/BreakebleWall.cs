/*
 * Loses HP through TakeDamage; once HP reaches 0 or less, Update disables the collider and sets
 * the Animator's Active flag, so HP 5 with damage 2 takes three hits.
 */
using UnityEngine;

public class BreakebleWall : MonoBehaviour
{
    private Collider colliderWall;
    [SerializeField] private int HP = 5;
    [SerializeField] private float DeathTimer = 5f;

    // Update is called once per frame
    void Update()
    {
        colliderWall = GetComponent<Collider>();
        if (HP <= 0)
        {
            SelfDestroy();
        }
    }

    public void TakeDamage(int damage)
    {
        HP -= damage;
    }

    void SelfDestroy()
    {
        colliderWall.enabled = false;
        this.GetComponent<Animator>().SetBool("Active", true);
    }
}
