// Stand-in for Unity's AudioSource and AudioClip (UnityEngine): silent; a source "plays" from Play until its clip's length (scaled time, over pitch) has passed.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, panLevel = 1f;
        public bool loop, playOnAwake = true;
        bool playing;
        float start;

        public bool isPlaying
        {
            get
            {
                return playing && clip != null && enabled && gameObject.activeInHierarchy && (loop || Time.time - start < clip.length / Math.Abs(pitch));
            }
        }

        public void Play() { playing = true; start = Time.time; }
        public void Stop() { playing = false; }

        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() { Stop(); }
    }
}
