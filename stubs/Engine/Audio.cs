// Stand-in for the Unity engine's audio (AudioClip, AudioSource): play state only, no sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; }

        internal AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        // Names of the clips played through Play or PlayClipAtPoint, in order (muted plays included).
        public static List<string> PlayedClips = new List<string>();

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;

        private bool _playing;
        private float _time;

        public bool isPlaying { get { return _playing; } }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            _playing = true;
            _time = 0f;
            PlayedClips.Add(clip.name);
        }

        public void Stop() { _playing = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            PlayedClips.Add(clip.name);
        }

        // A clip that does not loop ends after its length (played at pitch speed).
        private void Update()
        {
            if (_playing && !loop && (clip == null || (_time += Time.deltaTime * System.Math.Abs(pitch)) >= clip.length))
            {
                _playing = false;
            }
        }
    }
}
