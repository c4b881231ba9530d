using UnityEngine;
using Utils;

namespace Alverix
{
    /// <summary>
    /// A tappable element with an id and the Spine slot and attachment it shows when opened.
    /// </summary>
    public class TapElement : Tap
    {
        [SerializeField]
        protected int tapID;                // Id reported to the game
        [SerializeField]
        protected string slotKey;           // Slot to change attachment on
        [SerializeField]
        protected string attachmentKey;     // Attachment to set

        public string SlotKey
        {
            get
            {
                return slotKey;
            }
        }

        public string AttachmentKey
        {
            get
            {
                return attachmentKey;
            }
        }
    }
}
