using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	public enum AudioAssetType
	{
		SoundEffect,
		Music
	}

	/// <summary>
	/// Plays AudioAssets on a pool of channels, one AudioSource each, made as they are needed.
	/// </summary>
	public class AudioManager : IDependency
	{
		private readonly List<AudioChannel> channels = new List<AudioChannel>();
		private GameObject root;

		/// <summary>
		/// The first channel that is not playing, or null when every channel is claimed.
		/// </summary>
		public AudioChannel GetAvailableChannel() {
			foreach (AudioChannel channel in this.channels) {
				if (!channel.IsClaimed)
					return channel;
			}

			return null;
		}

		public void Play(AudioAsset asset, bool loop) {
			AudioChannel channel = this.GetAvailableChannel();
			if (channel == null) {
				// Unity's null check is true once the root is destroyed, so it is made again.
				if (this.root == null)
					this.root = new GameObject("AudioManager");

				channel = new AudioChannel(this.root.AddComponent<AudioSource>());
				this.channels.Add(channel);
			}

			channel.Play(asset, loop);
		}

		/// <summary>
		/// Stops every sound effect, and the music too when includeMusic is set.
		/// </summary>
		public void StopAll(bool includeMusic) {
			foreach (AudioChannel channel in this.channels) {
				if (includeMusic || channel.Type != AudioAssetType.Music)
					channel.Stop();
			}
		}

		/// <summary>
		/// Stops and removes every channel; the next Play makes new ones.
		/// </summary>
		public void Dispose() {
			this.channels.Clear();
			if (this.root != null)
				Object.Destroy(this.root);
		}
	}

	public class AudioChannel
	{
		private readonly AudioSource source;

		public AudioChannel(AudioSource source) {
			this.source = source;
		}

		public AudioAssetType Type { get; private set; }

		public bool IsClaimed {
			get { return this.source.isPlaying; }
		}

		public void Play(AudioAsset asset, bool loop) {
			Debug.Log("[AudioManager] Playing " + asset.name);
			this.Type = asset.Type;
			this.source.clip = asset.AudioClip;
			this.source.outputAudioMixerGroup = asset.AudioMixerGroup;
			this.source.volume = asset.Volume;
			this.source.pitch = asset.Pitch;
			this.source.panStereo = asset.StereoPan;
			this.source.spatialBlend = asset.SpatialBlend;
			this.source.reverbZoneMix = asset.ReverbZoneMix;
			this.source.loop = loop;
			this.source.Play();
		}

		public void Stop() {
			this.source.Stop();
		}
	}
}
