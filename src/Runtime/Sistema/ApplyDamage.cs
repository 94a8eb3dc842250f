/*
 * Calls Damage(1000) on the PlayerController of any Player-tagged collider entering this trigger.
 */
using UnityEngine;

public class ApplyDamage : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<PlayerController>().Damage(1000);
        }

    }
}
