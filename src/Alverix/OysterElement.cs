/*
 * Tappable oyster that forwards its tap id to an OysterPearlFinder; SetAttachmentKey lets the
 * finder read and swap the inherited attachment key before it shows a slot.
 */
using UnityEngine;

namespace Alverix
{
    public class OysterElement : TapElement
    {
        [SerializeField]
        private OysterPearlFinder oysterPearlFinder;     // Reference to the Pearl Finder

        public string SetAttachmentKey
        {
            get
            {
                return attachmentKey;
            }
            set
            {
                attachmentKey = value;
            }
        }


        /// <summary>
        /// Activate attachment and send event.
        /// </summary>
        protected override void OnTap()
        {
            base.OnTap();

            HandleTap();
        }

        private void HandleTap()
        {
            // With no finder assigned, a tap does only what the base TapElement does.
            if(oysterPearlFinder != null)
            {
                oysterPearlFinder.HandleTapElement(tapID);
            }
        }
    }
}
