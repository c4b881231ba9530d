/*
 * Event payloads for a press and a release on a Tap, each carrying the GameObject that received
 * it; Target is set only in the constructor.
 */
using UnityEngine;

namespace Utils {
    public class TapEvent : IEvent {
        public GameObject Target { get; private set; }

        public TapEvent(GameObject target) {
            Target = target;
        }
    }

    public class TapReleasedEvent : IEvent {
        public GameObject Target { get; private set; }

        public TapReleasedEvent(GameObject target) {
            Target = target;
        }
    }
}
