/*
 * Collects an IInitializer from each configured GameObject on Awake, then checks every LateUpdate
 * until all report Done, and dispatches InitializedEvent through the registered dispatcher. The
 * dispatcher must be registered before the first LateUpdate that finds everything done.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils {

    public class InitializedEvent : IEvent { }

    public class Initializer : MonoBehaviour, ICommunicant {
        [SerializeField] private GameObject[] initializerObjects = default;

        private List<IInitializer> initializers;
        private IEventDispatcher eventDispatcher;

        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher) {
            this.eventDispatcher = eventDispatcher;
        }

        protected void Awake() {
            initializers = new List<IInitializer>();

            foreach (GameObject obj in initializerObjects) {
                // GetComponent returns the first component on the object that implements
                // IInitializer.
                IInitializer initObj = obj.GetComponent(typeof(IInitializer)) as IInitializer;
                initializers.Add(initObj);
            }
        }

        protected void LateUpdate() {
            bool allDone = true;

            // One unfinished initializer is enough to wait another frame, so the scan stops there.
            foreach (IInitializer initializer in initializers) {
                if (!initializer.Done) {
                    allDone = false;
                    break;
                }
            }

            // Once everything is done, and at once for an empty list, InitializedEvent is
            // dispatched and the check stops.
            if (allDone) {
                eventDispatcher.Invoke<InitializedEvent>(new InitializedEvent());
                enabled = false;
            }
        }
    }
}
