// Stands in for the Spine runtime's skeleton: named slots, each with a set of attachments and at
// most one current attachment. The host declares slots and attachments with AddSlot, into the
// skeleton data that every skeleton built from it shares; each skeleton's slots start hidden.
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
        internal readonly Dictionary<string, Attachment> attachments;

        public Slot(string name, Dictionary<string, Attachment> attachments)
        {
            Name = name;
            this.attachments = attachments;
        }

        public string Name { get; private set; }

        /// <summary>The attachment shown now; null when the slot is hidden.</summary>
        public Attachment Attachment { get; set; }

        /// <summary>Name of the attachment shown now; null when the slot is hidden.</summary>
        public string AttachmentName { get { return Attachment == null ? null : Attachment.Name; } }

        public override string ToString() { return Name; }
    }

    public class Skeleton
    {
        private readonly Dictionary<string, Dictionary<string, Attachment>> data;
        private readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        /// <summary>A skeleton of the given data: each declared slot's attachments.</summary>
        public Skeleton(Dictionary<string, Dictionary<string, Attachment>> data) { this.data = data; }

        /// <summary>
        /// Host call: declares a slot (or extends an existing one) with the attachments it may
        /// show. The slot starts hidden.
        /// </summary>
        public Slot AddSlot(string slotName, params string[] attachmentNames)
        {
            Dictionary<string, Attachment> attachments;
            if (!data.TryGetValue(slotName, out attachments))
            {
                attachments = new Dictionary<string, Attachment>();
                data.Add(slotName, attachments);
            }
            foreach (string name in attachmentNames)
            {
                if (name != null && !attachments.ContainsKey(name)) attachments.Add(name, new Attachment(name));
            }
            return FindSlot(slotName);
        }

        public Slot FindSlot(string slotName)
        {
            Slot slot = null;
            Dictionary<string, Attachment> attachments;
            if (slotName != null && !slots.TryGetValue(slotName, out slot) && data.TryGetValue(slotName, out attachments))
            {
                slot = new Slot(slotName, attachments);
                slots.Add(slotName, slot);
            }
            return slot;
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
