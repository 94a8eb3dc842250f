/*
 * Plays one of three clips on the attached AudioSource, chosen by the index passed to ChangeSong.
 * It skips the restart when that index is already the one recorded as playing.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioSource source;
    public bool isActive;
    public int songPlaying;

    public AudioClip labSong1;
    public AudioClip forestSong1;
    public AudioClip bossSong1;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        // -1 means nothing has played yet, so the first ChangeSong call with 0, 1 or 2 starts a
        // clip.
        songPlaying = -1;
    }

    void Update()
    {

    }

    public void ChangeSong(int x)
    {
        if(x == 0 && x != songPlaying)
        {
            source.Stop();
            source.clip = labSong1;
            source.Play();
        }
        if(x == 1 && x != songPlaying)
        {
            source.Stop();
            source.clip = forestSong1;
            source.Play();
        }
        if(x == 2 && x != songPlaying)
        {
            source.Stop();
            source.clip = bossSong1;
            source.Play();
        }
        // This is recorded even for indices outside 0–2, which leave the current clip as it is. A
        // later call with the previous index then restarts that clip.
        songPlaying = x;
    }
}
