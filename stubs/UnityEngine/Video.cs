// Stand-in for UnityEngine.Video's VideoPlayer and VideoClip (nothing is decoded; state only), written from the calls in src/.
using System;

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        VideoClip source;
        [NonSerialized] bool prepared;
        [NonSerialized] bool playing;
        [NonSerialized] Texture frame;
        public bool playOnAwake = true;
        public bool isLooping;

        // Changing the clip stops the player and drops the preparation.
        public VideoClip clip { get => source; set { source = value; prepared = playing = false; } }
        public bool isPrepared => prepared;
        public bool isPlaying => playing;
        // After Prepare: a texture named after the clip.
        public Texture texture => frame;
        public void Prepare()
        {
            if (source == null || prepared) return;
            prepared = true;
            frame = new Texture { name = source.name };
        }
        public void Play() { Prepare(); playing = prepared; }
    }
}
