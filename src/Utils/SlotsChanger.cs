using System.Collections.Generic;

using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Keeps the Spine attachments chosen so far and applies them again whenever an animation
	/// begins, so animations do not hide placed parts.
	/// </summary>
	public class SlotsChanger : MonoBehaviour
	{
		[SerializeField] private SkeletonAnimation mySkeletonAnimation;
		private Spine.Skeleton mySkeleton;
		[SerializeField] private AnimationController myAnimController;

		private List<string> allSlots = new List<string>();
		private List<string> allAttachments = new List<string>();

		private void Start()
		{
			mySkeleton = mySkeletonAnimation.Skeleton;
			myAnimController.OnAnimationBegin += ReSetAttachments;
		}

		private void OnDestroy()
		{
			myAnimController.OnAnimationBegin -= ReSetAttachments;
		}

		public void ActivateSlot(string chosenSlot, string chosenAttachment, MonoBehaviour element)
		{
			Debug.Log("[SlotChanger] Activating Attachment on: " + gameObject.name + " Fired from: " + element);

			// The text "null" is treated as an actual null, which hides the slot's attachment.
			if(chosenAttachment == string.Empty || chosenAttachment == "null")
			{
				chosenAttachment = null;
			}

			// Each successful call adds another entry, so the same slot set twice is applied in
			// order and the last entry wins.
			// A null attachment needs only the slot; any other must exist in it.
			if(mySkeleton.FindSlot(chosenSlot) != null && (chosenAttachment == null || mySkeleton.GetAttachment(chosenSlot, chosenAttachment) != null))
			{
				allSlots.Add(chosenSlot);
				allAttachments.Add(chosenAttachment);

				ReSetAttachments();
			}
			else
			{
				Debug.LogException(new System.ArgumentException("[SlotChanger] Invalid Slot or Attachment in Current Element: " + element));
			}
		}

		public void ReSetAttachments()
		{
			Debug.Log("[SlotChanger] Resetting Attachments on: " + gameObject.name);
			for(int i = 0; i < allSlots.Count; i++)
			{
				mySkeleton.SetAttachment(allSlots[i], allAttachments[i]);
			}
		}
	}
}
