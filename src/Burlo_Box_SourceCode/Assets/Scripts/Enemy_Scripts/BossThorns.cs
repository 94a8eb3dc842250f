using UnityEngine;

public class BossThorns : MonoBehaviour
{
    public int damage = 5;
    void Update()
    {
        // A new Invoke is queued every frame; the first to fire after 2 seconds destroys the
        // thorn.
        Invoke("SelfDestroy", 2.0f);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.tag == "Player")
        {
            other.GetComponent<PlayerController>().Damage(damage);
        }
        Destroy(gameObject);
    }
    private void SelfDestroy()
    {
        Destroy(gameObject);
    }
}
