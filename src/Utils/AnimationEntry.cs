/*
 * Describes one animation entry: a key, a spine animation name, a loop flag and the
 * AnimationComponent instances on the same GameObject. Awake fills the component array, and the
 * three On* methods pass each lifecycle callback to every component in it with the same controller
 * and dispatcher, so per-entry behaviour is added by attaching components rather than editing this
 * class.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    public class AnimationEntry : MonoBehaviour
    {
        [SerializeField] private AnimationComponent[] components;
        [SerializeField] private string spineAnimation;
        [SerializeField] private string key;
        [SerializeField] private bool loop;

        public IEnumerable<AnimationComponent> Component {
            get { return this.components; }
        }

        public string Animation {
            get { return this.spineAnimation; }
        }

        public string Key {
            get { return this.key; }
        }

        public bool Loop {
            get { return this.loop; }
        }

        protected void Awake() {
            // This replaces whatever was serialized in the inspector with the components actually
            // attached, so an inspector assignment has no effect at runtime.
            this.components = this.GetComponents<AnimationComponent>();
        }

        public void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher) {
            foreach (var component in this.components)
                component.OnStart(animationController, eventDispatcher);
        }

        /// <summary>
        /// The end callback is routed to each component's OnStop; there is no separate end hook on
        /// AnimationComponent.
        /// </summary>
        public void OnEnd(AnimationController animationController, IEventDispatcher eventDispatcher) {
            foreach (var component in this.components)
                component.OnStop(animationController, eventDispatcher);
        }

        public void OnComplete(AnimationController animationController, IEventDispatcher eventDispatcher) {
            foreach (var component in this.components)
                component.OnComplete(animationController, eventDispatcher);
        }
    }
}
