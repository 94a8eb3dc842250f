using UnityEngine;

public class ParticleSelfDestroy : MonoBehaviour
{
    [SerializeField] float cooldown = 1f; // <- Tempo até destruir game object

    private void Start()
    {
        // Invoke uses the method name as a string, so renaming SelfDestroyParticle breaks it
        // without any compile error.
        Invoke("SelfDestroyParticle", cooldown); // Destroi o efeito de animação depois do tempo especificado.
    }

    private void SelfDestroyParticle()
    {
        Destroy(gameObject); // Destrói o gameobject que esta rodando este script (Efeito de particula)
    }
}
