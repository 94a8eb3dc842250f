// Stand-in for UnityEngine's AudioSource and AudioClip (nothing is heard; state only), written from the calls in src/.
using System;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] bool playing;

        // True from Play or PlayDelayed until Stop (clips have no length here).
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) { }   // nothing is heard

        // Plays the clip from a new object of its own at the point, so it outlives the caller's object
        // (the object is kept: clips have no length here).
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("PlayClipAtPoint");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }
}
