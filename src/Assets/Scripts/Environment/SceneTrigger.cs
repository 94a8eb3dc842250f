/*
 * Starts a scene change when the player enters. The player's controller is disabled and the
 * camera's maskState is set to 1. Once maskState reads 0, Update loads the named scene, replacing
 * the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTrigger : MonoBehaviour {
    bool started;
    public string scene;
    private CameraController cam;

	// Use this for initialization
	void Start () {
        started = false;
        cam = FindObjectOfType<CameraController>();
    }
	
	// Update is called once per frame
	void Update () {
		if(started)
        {
            if(cam.maskState == 0)
                SceneManager.LoadScene(scene, LoadSceneMode.Single); 
        }
	}

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            col.gameObject.GetComponent<PlayerController>().enabled = false;
            // The started flag keeps later entries from setting maskState back to 1 after the
            // transition has begun.
            if(!started)
            {
                cam.maskState = 1;
                started = true;
            }
            
        }
    }
}
