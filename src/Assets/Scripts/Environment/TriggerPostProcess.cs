/*
 * Hands the PPManager a target colour grading taken from this profile, plus a transition time and
 * speed, when the player enters.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class TriggerPostProcess : MonoBehaviour {
    public PostProcessProfile pro;
    private PPManager manager;
    public float speed;
    public float transition;

    //  Use this for initialization
    void Awake () {
       // Done in Awake so the reference exists before any trigger event.
       manager = GameObject.FindObjectOfType<PPManager>();
    }
	
    void OnTriggerEnter(Collider col)
     {
        if(col.gameObject.transform.tag == "Player")
        {
            // GetSetting returns the profile's ColorGrading entry and is null if the profile has
            // none.
            manager.targetGrading = pro.GetSetting<ColorGrading>();
            manager.transitionTime = transition;
            manager.speed = speed;
        }
    }
}
