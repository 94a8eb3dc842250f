using UnityEngine;

public class TriggerSong : MonoBehaviour {
    private MusicManager manager;
    public int song;

    //  Use this for initialization
    void Awake () {
       manager = GameObject.FindObjectOfType<MusicManager>();
    }
	
	//  Update is called once per frame
	    void Update () {
		
	}

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.transform.tag == "Player")
        {
            // Sends the song index to MusicManager on every player entry.
            manager.ChangeSong(song);
        }
    }
}
