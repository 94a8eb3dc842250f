/*
 * Hides the cursor on Start and loads the named scene asynchronously, replacing the current one
 * once loading finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour {
    public string scene;

	// Use this for initialization
	void Start () {
        LoadLevel();
		
	}

    public void LoadLevel()
    {
        Cursor.visible = false;
        // In the default Single mode the new scene replaces every loaded scene once it activates.
        AsyncOperation operation = SceneManager.LoadSceneAsync(scene);
    }
}
