/*
 * Loads the MainMenu scene in the first frame any key or mouse button is held.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScreen : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.anyKey == true){
        SceneManager.LoadScene ("MainMenu");
        }
    }
}
