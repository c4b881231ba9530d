/*
 * Stops or disposes all AudioManager channels whenever one of twenty navigation events arrives on
 * a registered dispatcher. RegisterEventDispatcher supplies the dispatcher and Awake fetches the
 * AudioManager from Dependencies. OnEnable subscribes StartDisposer to each event type, and
 * OnDisable unsubscribes the same list, so the component only reacts while enabled. The
 * stopInsteadOfDispose flag chooses between calling StopAll(true) and calling Dispose on the
 * AudioManager.
 */
using UnityEngine;
using Alverix;

namespace Utils {
	public class DisposeChannels : MonoBehaviour, ICommunicant {
	
		/// <summary>
		/// This stays null until RegisterEventDispatcher runs; while it is null, OnEnable and
		/// OnDisable skip all subscription work.
		/// </summary>
		private IEventDispatcher eventDispatcher;
		private AudioManager audioManager;
		
		/// <summary>
		/// Set in the inspector and read on each event: when true, channels are stopped; when
		/// false, Dispose is called on the AudioManager.
		/// </summary>
		[SerializeField] private bool stopInsteadOfDispose;
		
		/// <summary>
		/// Must be called before OnEnable; otherwise OnEnable sees no dispatcher and no listeners
		/// are added.
		/// </summary>
		public void RegisterEventDispatcher(IEventDispatcher eventDispatcher) {
			// If this is called while already enabled, nothing is subscribed until the component
			// is next disabled and re-enabled.
			this.eventDispatcher = eventDispatcher;
		}
	
		/// <summary>
		/// Fetched in Awake so it is ready before any event arrives, since listeners are added in
		/// OnEnable.
		/// </summary>
		private void Awake() {
			this.audioManager = Dependencies.Get<AudioManager>();
		
		}
		/// <summary>
		/// Runs on every enable, so the listeners that OnDisable removes are added again.
		/// </summary>
		private void OnEnable(){
			// One handler serves all twenty event types, so any of them triggers the same stop or
			// dispose.
			if(eventDispatcher != null){
                Debug.Log ("adding eventlisteners");
				this.eventDispatcher.AddListener <GoToMainMenuEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToIAPMenuEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToMoreAppsEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToSettingsMenuEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardOneEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardTwoEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardThreeEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardFourEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardFiveEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardSixEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardSevenEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardEightEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardNineEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardTenEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardElevenEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardTweleEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardThirthteenEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardFourthteenEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GotoGameboardFifthteenEvent > (StartDisposer);
				this.eventDispatcher.AddListener <GoToGameboardSixteenEvent > (StartDisposer);
			}
		}
		
		/// <summary>
		/// Mirrors the list in OnEnable.
		/// </summary>
		private void OnDisable(){
			// This must remove exactly the types that OnEnable added; a type left out here would
			// stay subscribed and fire StartDisposer after the component is disabled.
			if(eventDispatcher != null){
                Debug.Log ("removing eventlisteners");
				this.eventDispatcher.RemoveListener <GoToMainMenuEvent >(StartDisposer);
                this.eventDispatcher.RemoveListener <GoToIAPMenuEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToMoreAppsEvent > (StartDisposer);
				this.eventDispatcher.RemoveListener <GoToSettingsMenuEvent > (StartDisposer);
				this.eventDispatcher.RemoveListener <GoToGameboardOneEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardTwoEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardThreeEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardFourEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardFiveEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardSixEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardSevenEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardEightEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardNineEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardTenEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardElevenEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardTweleEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardThirthteenEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardFourthteenEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GotoGameboardFifthteenEvent > (StartDisposer);
                this.eventDispatcher.RemoveListener <GoToGameboardSixteenEvent > (StartDisposer);
			}
		}
		
		/// <summary>
		/// The event's contents are ignored; only its arrival matters.
		/// </summary>
		private void StartDisposer(IStateEvent evt){
			Debug.Log ("Disposing/stopping sounds");
			if (stopInsteadOfDispose) {
				StopAllSounds ();
			} else {
				DisposeAllChannels ();
			}
		}
		
		private void StopAllSounds(){
			Debug.Log ("[DisposeChannels] Stopping of current AudioChannels");
			// Unlike the other branch, this calls StopAll with true and does not call Dispose on
			// the AudioManager.
			this.audioManager.StopAll (true);
		}
		
		private void DisposeAllChannels(){
			Debug.Log ("[DisposeChannels] Disposing of current AudioChannels");
			this.audioManager.Dispose();
		}
		
	}
}
