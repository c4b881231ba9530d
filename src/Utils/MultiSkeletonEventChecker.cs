using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Class check if multiple spineAnimations are set to complete on Start and End.
    /// </summary>
    public class MultiSkeletonEventChecker : MonoBehaviour
    {
        [SerializeField]
        private List<AnimationController> animationControllers = new List<AnimationController>();    // AnimationControllers to check
        [SerializeField]
        private List<LocalEvents> localEvent = new List<LocalEvents>();                     // Local Events to get notified
        /// <summary>
        /// Counts down from the number of controllers; both a start and a stop "Finished" event
        /// lower it.
        /// </summary>
        private int toComplete;
        [SerializeField]
        private AnimationController completionAnimController;   // Controller to start complete animation on
        [SerializeField]
        private int delay;                      // Delay before complete animation plays
        [SerializeField]
        private string completionAnim;          // Animation to play to complete

        private AudioManager manager;
        [SerializeField]
        private AudioAsset completionSound;

        void Start()
        {
            manager = Dependencies.Get<AudioManager>();

            // Set amount to complete
            toComplete = animationControllers.Count;
        }

        /// <summary>
        /// On Enable add delegates to the animation components.
        /// </summary>
        private void OnEnable()
        {
            // localEvent is indexed by the controller count, so it needs at least as many entries
            // as animationControllers.
            for (int i = 0; i < animationControllers.Count; i++)
            {
                localEvent[i].AddListener<AnimationStopEvent>(CheckForElementCompletion);
                localEvent[i].AddListener<AnimationStartEvent>(CheckForElementCompletionOnStart);
            }
        }

        private void OnDisable()
        {
            for (int i = 0; i < animationControllers.Count; i++)
            {
                localEvent[i].RemoveListener<AnimationStopEvent>(CheckForElementCompletion);
                localEvent[i].RemoveListener<AnimationStartEvent>(CheckForElementCompletionOnStart);
            }
        }

        /// <summary>
        /// Lower need to complete on the designated key.
        /// </summary>
        void CheckForElementCompletionOnStart(AnimationStartEvent evt)
        {
            switch (evt.Key)
            {
                case "Finished":
                    // A controller that sends "Finished" on both start and stop lowers the count
                    // twice.
                    toComplete--;
                    Debug.Log(toComplete);
                    // A coroutine is started on every "Finished", but it only acts when the count
                    // lands exactly on zero.
                    StartCoroutine(PlayCompleteAnimation());
                    break;
            }
        }

        void CheckForElementCompletion(AnimationStopEvent evt)
        {
            switch (evt.Key)
            {
                case "Finished":
                    toComplete--;
                    Debug.Log(toComplete);
                    StartCoroutine(PlayCompleteAnimation());
                    break;
            }
        }


        private IEnumerator PlayCompleteAnimation()
        {
            // Exact zero test, so if the count passes below zero the completion never plays.
            if (toComplete == 0)
            {   
                if(completionSound != null)
                {
                    manager.Play(completionSound, false);
                }
                // delay is an int, so the wait is in whole seconds; the sound starts before it.
                yield return new WaitForSeconds(delay);
                completionAnimController.Play(completionAnim);
            }
        }
    }
}
