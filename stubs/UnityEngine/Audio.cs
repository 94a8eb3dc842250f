// Stand-in for UnityEngine's AudioSource and AudioClip (nothing is heard; state only), written from the calls in src/.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] bool playing;

        /// <summary>Host: the clips given to PlayOneShot, in order.</summary>
        [NonSerialized] public readonly List<AudioClip> OneShots = new List<AudioClip>();
        /// <summary>Host: the delay of the last PlayDelayed (0 after Play).</summary>
        [field: NonSerialized] public float PlayDelay { get; private set; }

        // True from Play or PlayDelayed until Stop (clips have no length here).
        public bool isPlaying => playing;
        public void Play() { playing = true; PlayDelay = 0f; }
        public void PlayDelayed(float delay) { playing = true; PlayDelay = delay; }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) => OneShots.Add(clip);
    }
}
