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
        public void PlayDelayed(float delay) => playing = true;
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) { }   // nothing is heard
    }
}
