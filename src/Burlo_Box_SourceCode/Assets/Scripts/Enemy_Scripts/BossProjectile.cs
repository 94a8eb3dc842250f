/*
 * Ballistic projectile: Launch sets a Rigidbody velocity that arcs to a target at a given angle,
 * Update turns the body along its velocity, and any collision or trigger contact destroys it, with
 * a Player-tagged trigger also taking damage.
 */
using UnityEngine;

public class BossProjectile : MonoBehaviour
{
    public int damage;
    private Rigidbody rigid;
    private Vector3 initialPosition;
    private Quaternion initialRotation;
    public GameObject damageEffect;
    // Start is called before the first frame update
    void Start()
    {
        if (rigid) return; // Launch has already started it
        rigid = GetComponent<Rigidbody>();
        initialPosition = transform.position;
        initialRotation = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        // initialRotation is the spawn rotation, kept as the model's offset from its direction of
        // travel.
        transform.rotation = Quaternion.LookRotation(rigid.velocity) * initialRotation;
    }

    public void Launch(Transform TargetObjectTF, float LaunchAngle)
    {
        Start();
        Vector3 SelfPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // The target point uses this object's own y, so LookAt stays level and TargetDist is the
        // horizontal distance.
        Vector3 TargetObjectPos = new Vector3(TargetObjectTF.position.x, transform.position.y, TargetObjectTF.position.z);
        transform.LookAt(TargetObjectPos);
        float TargetDist = Vector3.Distance(SelfPos, TargetObjectPos);
        float Gravity = Physics.gravity.y;
        float tanAlpha = Mathf.Tan(LaunchAngle * Mathf.Deg2Rad);
        float H = TargetObjectTF.position.y - transform.position.y;
        // From y = d·tanα + g·d²/(2·Vz²) = H; with g negative this needs H below d·tanα. With d
        // 10, H 0, angle 45 and g -9.81, Vz = √49.05 ≈ 7 and Vy ≈ 7.
        float Vz = Mathf.Sqrt(Gravity * TargetDist * TargetDist / (2.0f * (H - TargetDist * tanAlpha)));
        if (float.IsNaN(Vz)) return; // out of reach at this angle
        float Vy = tanAlpha * Vz;
        Vector3 localVelocity = new Vector3(0f, Vy, Vz);
        Vector3 globalVelocity = transform.TransformDirection(localVelocity);
        rigid.velocity = globalVelocity;
}
    private void OnCollisionEnter(Collision collision)
    {
        Instantiate(damageEffect, transform.position, transform.rotation);
        Destroy(gameObject);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.tag == "Player")
        {
            Instantiate(damageEffect, transform.position, transform.rotation);
            other.GetComponent<PlayerController>().Damage(damage);
        }
        Destroy(gameObject);
    }
}
