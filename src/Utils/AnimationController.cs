using System.Collections.Generic;
using Spine;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Plays the AnimationEntries among its children by key on the SkeletonAnimation beside it, and
	/// routes Spine's start, end and complete to the entry that was played, with this object's
	/// LocalEvents.
	/// </summary>
	public class AnimationController : MonoBehaviour
	{
		public delegate void AnimationBegin();
		public event AnimationBegin OnAnimationBegin = delegate { };

		private SkeletonAnimation skeletonAnimation;
		private LocalEvents localEvents;
		private AnimationEntry playing;
		private readonly Dictionary<TrackEntry, AnimationEntry> tracks = new Dictionary<TrackEntry, AnimationEntry>();

		protected void Awake() {
			this.Initialize();
		}

		public void Play(string key) {
			this.Initialize();

			AnimationEntry entry = null;
			foreach (AnimationEntry candidate in this.GetComponentsInChildren<AnimationEntry>(true)) {
				if (candidate.Key == key) {
					entry = candidate;
					break;
				}
			}

			if (entry == null) {
				Debug.LogWarning("[AnimationController] No animation with key \"" + key + "\" on " + this.name);
				return;
			}

			// Spine raises Start inside SetAnimation, and a handler may play another animation, so
			// the entry being started is kept around the call.
			AnimationEntry previous = this.playing;
			this.playing = entry;
			this.skeletonAnimation.state.SetAnimation(0, entry.Animation, entry.Loop);
			this.playing = previous;

			this.OnAnimationBegin();
		}

		private void Initialize() {
			if (this.skeletonAnimation != null)
				return;

			this.skeletonAnimation = this.GetComponent<SkeletonAnimation>();
			this.localEvents = this.GetComponent<LocalEvents>();
			if (this.localEvents == null)
				this.localEvents = this.gameObject.AddComponent<LocalEvents>();

			this.skeletonAnimation.state.Start += this.OnSpineStart;
			this.skeletonAnimation.state.End += this.OnSpineEnd;
			this.skeletonAnimation.state.Complete += this.OnSpineComplete;
		}

		private void OnSpineStart(TrackEntry trackEntry) {
			this.tracks[trackEntry] = this.playing;
			this.playing.OnStart(this, this.localEvents);
		}

		private void OnSpineEnd(TrackEntry trackEntry) {
			AnimationEntry entry;
			if (this.tracks.TryGetValue(trackEntry, out entry)) {
				this.tracks.Remove(trackEntry);
				entry.OnEnd(this, this.localEvents);
			}
		}

		private void OnSpineComplete(TrackEntry trackEntry) {
			AnimationEntry entry;
			if (this.tracks.TryGetValue(trackEntry, out entry))
				entry.OnComplete(this, this.localEvents);
		}
	}
}
