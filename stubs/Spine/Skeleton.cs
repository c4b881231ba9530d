// Stands in for the Spine runtime's skeleton: named slots, each with a set of attachments and at
// most one current attachment. The host declares slots and attachments with AddSlot.
using System.Collections.Generic;

namespace Spine
{
    public class Attachment
    {
        public Attachment(string name) { Name = name; }

        public string Name { get; private set; }

        public override string ToString() { return Name; }
    }

    public class Slot
    {
        internal readonly Dictionary<string, Attachment> attachments = new Dictionary<string, Attachment>();

        public Slot(string name) { Name = name; }

        public string Name { get; private set; }

        /// <summary>The attachment shown now; null when the slot is hidden.</summary>
        public Attachment Attachment { get; set; }

        /// <summary>Name of the attachment shown now; null when the slot is hidden.</summary>
        public string AttachmentName { get { return Attachment == null ? null : Attachment.Name; } }

        public override string ToString() { return Name; }
    }

    public class Skeleton
    {
        private readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        /// <summary>
        /// Host call: declares a slot (or extends an existing one) with the attachments it may
        /// show. The slot starts hidden.
        /// </summary>
        public Slot AddSlot(string slotName, params string[] attachmentNames)
        {
            Slot slot;
            if (!slots.TryGetValue(slotName, out slot))
            {
                slot = new Slot(slotName);
                slots.Add(slotName, slot);
            }
            foreach (string name in attachmentNames)
            {
                if (name != null && !slot.attachments.ContainsKey(name)) slot.attachments.Add(name, new Attachment(name));
            }
            return slot;
        }

        public Slot FindSlot(string slotName)
        {
            Slot slot;
            return slotName != null && slots.TryGetValue(slotName, out slot) ? slot : null;
        }

        public Attachment GetAttachment(string slotName, string attachmentName)
        {
            Slot slot = FindSlot(slotName);
            Attachment attachment;
            return slot != null && attachmentName != null && slot.attachments.TryGetValue(attachmentName, out attachment) ? attachment : null;
        }

        /// <summary>
        /// Shows the named attachment in the slot; a null name hides the slot. An unknown slot or
        /// attachment throws, as the runtime does.
        /// </summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            Slot slot = FindSlot(slotName);
            if (slot == null) throw new System.Exception("Slot not found: " + slotName);
            if (attachmentName == null)
            {
                slot.Attachment = null;
                return;
            }
            Attachment attachment = GetAttachment(slotName, attachmentName);
            if (attachment == null) throw new System.Exception("Attachment not found: " + attachmentName + ", for slot: " + slotName);
            slot.Attachment = attachment;
        }
    }
}
