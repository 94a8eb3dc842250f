using UnityEngine;
using UnityEngine.SceneManagement;

public class AdaBoots : MonoBehaviour
{
    GameManager manager;
    GameObject notification;
    GameObject notificationText;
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
                // Written before LoadPlayerInfo is called.
                PlayerPrefs.SetInt("Ada_Skill2", 1);
                manager.LoadPlayerInfo();
                Destroy(gameObject);
            }
        }
    }
}
