/*
 * Oyster round game where each round one element index is the answer. A tap on any other id plays
 * a miss animation and opens that oyster. A tap on the answer shows the pearl, advances
 * roundCounter, and then either closes all oysters for the next round or ends the game. Attachment
 * keys are swapped on an element just around an ActivateSlot call, so the slot shows a temporary
 * attachment while the element keeps its own key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Alverix
{
    public class OysterPearlFinder : OrderedTapGame
    {
        [SerializeField]
        private int minObjects;             // Minimum number of objects on the Screen
        [SerializeField]
        private int maxObjects;             // Maxmimum number of objects on the Screen
        [SerializeField]
        private OysterElement[] oysterElements;     // The elements that can be tapped

        private int currentRoundAnswer;     // Current correct answer

        private void Start()
        {
            // Random.Range with ints excludes the upper bound, so with minObjects 0 and maxObjects
            // 5 the answer is 0 to 4; it is compared with tap ids that also index oysterElements.
            currentRoundAnswer = Random.Range(minObjects, maxObjects);
        }

        public override void EnableTapElements(bool value)
        {
            foreach(OysterElement element in oysterElements)
            {
                element.gameObject.SetActive(value);
            }
        }

        public override void HandleTapElement(int id)
        {
            if(currentRoundAnswer != id)
            {
                if(actionAnimations.Length > 0)
                {
                    // roundCounter indexes actionAnimations, so it needs an entry for each round
                    // in which a miss can happen.
                    controller.Play(actionAnimations[roundCounter]);
                }

                if (slotChanger != null && oysterElements[id].SlotKey != string.Empty && oysterElements[id].AttachmentKey != string.Empty)
                {
                    // Element 4 gets its key replaced and not restored, so later misses on it show
                    // the same attachment.
                    if(id == 4)
                    {
                        oysterElements[id].SetAttachmentKey = "1_Open_Oyster_NoPearl";
                    }
                    slotChanger.ActivateSlot(oysterElements[id].SlotKey, oysterElements[id].AttachmentKey, oysterElements[id]);
                }
            }
            else if (currentRoundAnswer == id)
            {
                // A new answer is drawn before the reset, so the next round may pick the same
                // oyster again.
                currentRoundAnswer = Random.Range(minObjects, maxObjects);
                if (slotChanger != null && oysterElements[id].SlotKey != string.Empty && oysterElements[id].AttachmentKey != string.Empty)
                {
                    // The original key is kept so the pearl attachment is shown for this
                    // activation only.
                    string originalKey = oysterElements[id].AttachmentKey;
                    oysterElements[id].SetAttachmentKey = "6_Open_Oyster_Pearl";
                    slotChanger.ActivateSlot(oysterElements[id].SlotKey, oysterElements[id].AttachmentKey, oysterElements[id]);
                    oysterElements[id].SetAttachmentKey = originalKey;
                    roundCounter++;
                    if(roundCounter == roundsRequired)
                    {
                        EnableTapElements(false);
                        Invoke("PlayCompleteAnimation", completeDelay);
                    }
                    else
                    {
                        StartCoroutine(ResetOysters());
                    }
                }
                if(playOnFail != string.Empty)
                {
                    controller.Play(playOnFail);
                }
                else
                {
                    Debug.LogWarning("[Ordered Tap Game] Rounds required not set and/or playOnFail animation not set on: " + gameObject.name);
                }
            }
        }

        /// <summary>
        /// Close all oysters after a short wait and make them tappable again.
        /// </summary>
        private IEnumerator ResetOysters()
        {
            EnableTapElements(false);
            yield return new WaitForSeconds(1f);
            // Each oyster is closed by showing its slot key as the attachment, then its own key is
            // put back for the next opening.
            for (int i = 0; i < oysterElements.Length; i++)
            {
                string keyHolder = oysterElements[i].AttachmentKey;
                oysterElements[i].SetAttachmentKey = oysterElements[i].SlotKey;
                slotChanger.ActivateSlot(oysterElements[i].SlotKey, oysterElements[i].AttachmentKey, oysterElements[i]);
                oysterElements[i].SetAttachmentKey = keyHolder;
            }
            EnableTapElements(true);
        }

        private void PlayCompleteAnimation()
        {
            controller.Play(completeAnimation);
        }
    }
}
