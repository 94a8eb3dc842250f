using UnityEngine.SceneManagement;
using UnityEngine;

public class GameOver : MonoBehaviour
{
    [SerializeField] private float loadingTimer;
    public PlayerManager pManager;
    // Start is called before the first frame update
    void Start()
    {
        loadingTimer = 0;
        pManager = FindObjectOfType<PlayerManager>(); // Pesquisa no jogo o game object que tem esse script para gerenciar com base na informação "Player Manager"
    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.activeInHierarchy)
        {
            if (pManager)
            {
                // Runs on every frame while this screen is shown.
                pManager.Restart(); // Efetua o reset da vida do player
            }
            // Inicia a contagem para voltar para o menu
            loadingTimer += Time.deltaTime;
            // Returns to the menu after 3 seconds, or at once on any key below.
            if (loadingTimer > 3.0f)
            {
                SceneManager.LoadScene("MainMenu"); // Depois de 3 segundos carrega o menu automaticamente
            }

            if (Input.anyKey)
            {
                SceneManager.LoadScene("MainMenu"); // Muda imediatamente para o menu caso o usuario aperte qualquer tecla
            }
        }
    }
}
