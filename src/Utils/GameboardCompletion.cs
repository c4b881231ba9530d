/*
 * When a global GameboardCompletionEvent arrives, marks the current gameboard completed and
 * dispatches a configured state event through the registered dispatcher. The event type is kept as
 * a type name string chosen in the Inspector and resolved by reflection at dispatch time.
 */
using System;
using UnityEngine;

namespace Utils {

    public class GameboardCompletion : MonoBehaviour, ICommunicant {
        [SerializeField, TypeDropdown(typeof(IStateEvent))] private string eventOnCompletion = default;
        private IEventDispatcher eventDispatcher;

        protected void OnEnable() {
            GlobalEvents.AddListener<GameboardCompletionEvent>(OnCompletionEvent);
        }

        protected void OnDisable() {
            GlobalEvents.RemoveListener<GameboardCompletionEvent>(OnCompletionEvent);
        }

        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher) {
            this.eventDispatcher = eventDispatcher;
        }
        private void OnCompletionEvent(GameboardCompletionEvent evt) {
            // If the name cannot be resolved, the method returns before anything is marked or
            // dispatched.
            Type eventType = Type.GetType(eventOnCompletion);
            if (eventType == null) {
                Debug.LogError($"[GameboardCompletion] Unknown event type: {eventOnCompletion}", this);
                return;
            }
            Dependencies.Get<Alverix.GameboardStatusManager>().SetCompleted(GameboardStatus.currentGameboard);
            // The event is built with its parameterless constructor; RegisterEventDispatcher must
            // have been called before completion.
            eventDispatcher.Invoke(eventType, Activator.CreateInstance(eventType));
        }
    }
}
