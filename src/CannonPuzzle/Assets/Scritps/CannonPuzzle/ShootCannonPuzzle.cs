using UnityEngine;

public class ShootCannonPuzzle : InteractiveObject
{
    private CannonPuzzle cannon;

    [SerializeField]
    private Transform ShootPosition;

    [SerializeField]
    private GameObject projectilePrefab;

    [SerializeField]
    private Transform target;

    //O que ele faz quando interage com ele
    public override void Interact(int x)
    {
        // CannonPuzzle must sit on the same GameObject.
        cannon = GetComponent<CannonPuzzle>();
        Shoot();
    }

    //Função que dispara o projétil em direção ao alvo, usando o ângulo atual do canhão
    private void Shoot()
    {
        GameObject newBullet = Instantiate(projectilePrefab, ShootPosition.position, transform.rotation);
        // Fires at the smoothed, displayed angle rather than newAngle; the prefab needs a
        // BossProjectile.
        newBullet.GetComponent<BossProjectile>().Launch(target, cannon.currentAngle);
    }
}
