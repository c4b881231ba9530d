// Stand-in for the Unity engine, written for this project: audio clips, sources and mixers. No sound is made;
// a source only keeps track of whether it would still be playing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true is returned, while Unity's AudioMixer.SetFloat returns false
        /// when the mixer has no exposed parameter of that name. GetFloat here finds only names set
        /// before.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object { }
}

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;

        public AudioClip clip { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float panStereo { get; set; }
        public float spatialBlend { get; set; }
        public float reverbZoneMix { get; set; } = 1f;
        public bool loop { get; set; }

        public void Play()
        {
            playing = clip != null;
            startedAt = Time.unscaledTime;
        }

        public void Stop() { playing = false; }

        public bool isPlaying
        {
            get
            {
                if (!playing || !enabled || !gameObject.activeInHierarchy || clip == null) return false;
                return loop || pitch == 0f || Time.unscaledTime - startedAt < clip.length / Math.Abs(pitch);
            }
        }
    }
}
