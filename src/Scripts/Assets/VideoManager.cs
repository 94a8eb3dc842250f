/*
 * Plays the clips in videoClip one after another on a StreamVideo found under the UI manager's
 * librasPanel. When a Player-tagged collider enters this object's trigger and endDialog is still
 * false, the panel is shown and the first clip starts. After that, each Return press advances to
 * the next clip, but only while the DialogInitializer's manager reports an active dialog and the
 * UI manager's showLibras flag is set. Staying in or leaving the trigger sets endDialog, so
 * entering again does not restart playback.
 */
using UnityEngine;
using UnityEngine.Video;

public class VideoManager : MonoBehaviour
{
    public VideoClip[] videoClip;
    private StreamVideo streamVideo;
    /// <summary>
    /// Index of the next clip to play. It advances even when streamVideo is null, so a missing
    /// player still uses up a clip.
    /// </summary>
    private int currentVideoIdx;
    private int videoLength;
    private DialogInitializer dialogInitializer;
    public bool dialogActive;
    public bool endDialog;
    private UIManager uiManager;

    void Start()
    {
        if (!FindObjectOfType<UIManager>())
        {
            // With no UIManager in the scene, one is added to the GameManager's object. This
            // assumes a GameManager exists.
            uiManager = FindObjectOfType<GameManager>().gameObject.AddComponent<UIManager>();
        }
        else
        {
            uiManager = FindObjectOfType<UIManager>().GetComponent<UIManager>();
        }
        dialogInitializer = GetComponent<DialogInitializer>();
        videoLength = videoClip.Length;
        currentVideoIdx = 0;
    }

    void Update()
    {
        if (dialogInitializer.manager.dialogActive)
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                // The lookup runs again on every press and includes inactive children, so it still
                // finds the player while the panel is hidden.
                streamVideo = uiManager.librasPanel.GetComponentInChildren<StreamVideo>(true);

                NextVideo();
            }
        }
    }

    private void NextVideo()
    {
        if (uiManager.showLibras)
        {
            // Once the index reaches videoLength, presses do nothing. With 3 clips, the fourth
            // press is ignored.
            if (currentVideoIdx < videoLength)
            {
                if (streamVideo == null)
                {
                    Debug.LogError("streamvideo null");
                } else
                {
                    streamVideo.StartVideo(videoClip[currentVideoIdx]);
                }
                
                currentVideoIdx++;
                
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !endDialog)
        {
            streamVideo = uiManager.librasPanel.GetComponentInChildren<StreamVideo>(true);
            if (streamVideo == null)
            {
                Debug.LogError("streamvideo null");
            }
            else
            {
                uiManager.ShowLibrasPanel(this.gameObject);
                NextVideo();
            }

        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // This runs every physics step while the player is inside, so endDialog is set soon
            // after entry and blocks any later entry.
            endDialog = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            endDialog = true;           
        }
    }
}
