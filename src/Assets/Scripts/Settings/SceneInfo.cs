/*
 * On Awake, passes this scene's sceneType to ChangeState on every GameManager found.
 */
using UnityEngine;

public class SceneInfo : MonoBehaviour {
    public int sceneType;
	// Use this for initialization
	void Awake () {
        foreach (GameManager manager in FindObjectsOfType<GameManager>())
        {
            manager.ChangeState(sceneType);
        }
	}
	
}
