/*
 * Plays a looping video clip into a RawImage. StartVideo runs PlayVideo, which sets up the player,
 * prepares the clip and waits in real time. It then points the image at the video texture and
 * starts Play, which plays the clip and measures elapsed real time every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class StreamVideo : MonoBehaviour
{
    public RawImage image;
    private VideoPlayer videoPlayer;
    bool useTimeScale;
    // Start is called before the first frame update
    void Start()
    {
        useTimeScale = false;
        // Keeps the application running while unfocused.
        Application.runInBackground = true;

        videoPlayer = gameObject.GetComponent<VideoPlayer>();
    }

    IEnumerator PlayVideo(VideoClip videoClip)
    {
        // Covers StartVideo being called before Start has cached the player.
        if (videoPlayer == null)
            videoPlayer = gameObject.GetComponent<VideoPlayer>();

        videoPlayer.playOnAwake = false;
        videoPlayer.isLooping = true;
        videoPlayer.clip = videoClip;
        // Prepare loads the clip asynchronously, and isPrepared turns true once it can play.
        videoPlayer.Prepare();

        while (!videoPlayer.isPrepared)
        {
            // Polls once per real second so preparation can be awaited even at Time.timeScale 0. A
            // clip ready after 0.3 s is shown only after about 1 s.
            yield return StartCoroutine(
                      WaitForRealSeconds(1.0f)
                  );
        }

        //  Sets the first frame of the video as the RawImage of the canvas screen
        image.texture = videoPlayer.texture;

        // Started as a separate coroutine, so PlayVideo finishes while Play keeps running.
        StartCoroutine(
                   Play(videoClip)
        );
    }

    public void StartVideo(VideoClip videoClip)
    {
        StartCoroutine(
                   PlayVideo(videoClip)
               );
    }

    public IEnumerator Play(VideoClip videoClip)
    {
        if (!useTimeScale)
        {
            // useTimeScale is false unless changed, so this branch is taken.
            bool isPlaying = true;
            float _startTime = 0f;
            float _progressTime = 0f;
            float _timeAtLastFrame = 0;
            float _timeAtCurrentFrame = 0;
            float deltaTime = 0;

            videoPlayer.Play();

            _timeAtLastFrame = Time.realtimeSinceStartup;

            // The loop has no exit of its own. It ends only when the coroutine is stopped or its
            // object is disabled or destroyed.
            while (isPlaying)
            {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                // Uses realtimeSinceStartup, so time keeps advancing at timeScale 0. Frames at
                // 5.00 s and 5.02 s give a deltaTime of 0.02.
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;

                _progressTime += deltaTime;

                yield return new WaitForEndOfFrame();
            }

            yield return null;
        }
        else
        {
            Debug.LogError(
                "using TimeScale -> videoPlayer.Play() playing " + videoClip.name
            );

            videoPlayer.Play();
        }
    }

    /// <summary>
    /// Waits for real time instead of scaled time by checking realtimeSinceStartup every frame.
    /// Starting at 10.0 s with seconds = 1 yields until at least 11.0 s.
    /// </summary>
    public IEnumerator WaitForRealSeconds(float seconds)
    {
        float startTime = Time.realtimeSinceStartup;

        while (Time.realtimeSinceStartup - startTime < seconds)
        {
            yield return null;
        }
    }
}
