using UnityEngine;

public class AdaWeapon : MonoBehaviour
{

    GameManager manager;

    // Start is called before the first frame update
    void Start()
    {
        manager = FindObjectOfType<GameManager>();
    }

    private void OnTriggerEnter(Collider col)
    {
        //col = ada, ou seja, se ela entrar nessa área dispara o que tem aqui
        if (col.gameObject.transform.parent != null)
        {
            // Only a collider whose parent is tagged Player counts.
            if (col.gameObject.transform.parent.tag == "Player")
            {
                Notification.ShowMessage("Você adquiriu", "Arma Laser", 1.5f);
                // Written before LoadPlayerInfo is called.
                PlayerPrefs.SetInt("Ada_Fire1", 1);
                manager.LoadPlayerInfo();
                Destroy(gameObject);
            }
        }
    }
}
