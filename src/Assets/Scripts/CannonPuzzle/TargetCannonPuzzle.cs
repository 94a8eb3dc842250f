using UnityEngine;

public class TargetCannonPuzzle : MonoBehaviour
{
    [SerializeField]
    private PlataformUp plataform;

    private void OnTriggerEnter(Collider other)
    {
        //Verifica se a colisão é com o projétil, caso seja ativado a plataforma.
        if (other.transform.tag == "Projectile")
        {
            // This only sets the flag; PlataformUp raises itself in its own Update.
            plataform.up = true;
        }
    }
}
