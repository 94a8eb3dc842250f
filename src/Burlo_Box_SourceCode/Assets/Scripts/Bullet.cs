/*
 * Flies along direction at speed, destroys itself beyond range from origin, and on touching an
 * Enemy, Boss or BreakebleWall tag passes damage to that component and destroys itself; other
 * colliders are passed through.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Vector3 direction;
    public float speed;
    public Vector3 origin;
    public float range;
    public int damage;

    // Start is called before the first frame update
    void Start()
    {
        // Start overwrites any inspector values with range 40 and speed 35.
        range = 40f;
        speed = 35f;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += direction * Time.deltaTime * speed;
        if ((origin - transform.position).magnitude >= range)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.transform.tag == "Enemy")
        {
            int dir = 0;
            // dir is 1 when the enemy is left of the bullet, else -1; enemy x 2 and bullet x 3
            // give dir 1 and vector (-1, 0, 0).
            if (col.gameObject.transform.position.x < transform.position.x)
            {
                dir = 1;
            }
            else
            {
                dir = -1;
            }
            col.gameObject.GetComponent<EnemyController>().TakeDamage(8f, dir, damage, new Vector3(-dir, 0, 0));
            Destroy(this.gameObject);
        }
        else if (col.gameObject.transform.tag == "Boss")
        {
            col.gameObject.GetComponent<BossController>().TakeDamage(damage);
            Destroy(this.gameObject);
        }
        else if (col.gameObject.CompareTag("BreakebleWall"))
        {
            col.gameObject.GetComponent<BreakebleWall>().TakeDamage(damage);
            Destroy(this.gameObject);
        }
    }
}
