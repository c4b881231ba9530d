/*
 * Plays its AudioAsset once in Start, optionally looping. It uses a free, unclaimed channel from
 * the AudioManager directly, and otherwise falls back to AudioManager.Play.
 */
using UnityEngine;
namespace Utils
{
	public class PlaySoundOnEnable : MonoBehaviour {
	
		[SerializeField] private AudioAsset asset;
		[SerializeField] private bool loop;
	
		private AudioManager audioManager;
	
		private void Awake() {
			this.audioManager = Dependencies.Get<AudioManager>();
		}

		private void Start()
		{

			var channel = this.audioManager.GetAvailableChannel();
			// A null channel and a claimed channel both fall back to the manager's own Play.
			if (channel == null)
			{
				audioManager.Play(asset, loop);
			}
			else if (channel != null && !channel.IsClaimed)
			{
				channel.Play(asset, loop);
			} 
			else{
				audioManager.Play(asset, loop);
			}
		}
	}

}
