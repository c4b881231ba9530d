/*
 * ScriptableObject holding one AudioClip with its playback settings: mixer group, asset type,
 * volume, pitch, stereo pan, spatial blend and reverb zone mix, each exposed read-only.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Utils
{
    public class AudioAsset : ScriptableObject
    {
        [SerializeField] private AudioClip audioClip;
        [SerializeField] private AudioMixerGroup audioMixerGroup;
        [SerializeField] private AudioAssetType type;
        /// <summary>
        /// Range only limits the inspector slider; volume and pitch both default to 1, meaning full
        /// volume and normal pitch.
        /// </summary>
        [Range(0f, 1f)] [SerializeField] private float volume = 1.0f;
        [Range(-3f, 3f)] [SerializeField] private float pitch = 1.0f;
        /// <summary>
        /// stereoPan and spatialBlend default to 0, which is centred and fully 2D.
        /// </summary>
        [Range(-1f, 1f)] [SerializeField] private float stereoPan;
        [Range(0f, 1f)] [SerializeField] private float spatialBlend;
        /// <summary>
        /// The upper bound of 1.1 matches the range that AudioSource.reverbZoneMix accepts.
        /// </summary>
        [Range(0f, 1.1f)] [SerializeField] private float reverbZoneMix = 1.0f;
        
        public AudioClip AudioClip { get { return this.audioClip; } }
        public AudioMixerGroup AudioMixerGroup { get { return this.audioMixerGroup; } }
        public AudioAssetType Type { get { return this.type; } }
        public float Volume { get { return this.volume; } }
        public float Pitch { get { return this.pitch; } }
        public float StereoPan { get { return this.stereoPan; } }
        public float SpatialBlend { get { return this.spatialBlend; } }
        public float ReverbZoneMix { get { return this.reverbZoneMix; } }
    }
}
