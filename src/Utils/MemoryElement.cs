/*
 * One memory card. A button click is stored as a flag only while the card is closed, and IsClicked
 * hands it to Memory once and clears it. Open, Close and Complete set the open state and raise
 * events for presentation. IsLocked is the button being disabled, which ends further clicks.
 */
using UnityEngine;

namespace Utils
{
	public class MemoryElement : SpawnableInventoryItem
	{
		public delegate void OnOpened();
		public delegate void OnClosed();
		public delegate void OnComplete();

		[SerializeField] private int id;
		[SerializeField] private Button button;

		private bool clicked;
		private bool open;

		public event OnOpened onOpenedEvent = delegate { };
		public event OnClosed onClosedEvent = delegate { };
		public event OnComplete onCompleteEvent = delegate { };


		public int ID
		{
			get { return id; }
		}

		public bool IsLocked
		{
			get { return !button.enabled; }
			set { button.enabled = !value; }
		}

		/// <summary>
		/// Reading this consumes the click: a second read in the same frame returns false.
		/// </summary>
		public bool IsClicked
		{
			get
			{
				if(clicked)
				{
					clicked = false;
					return true;
				}

				return false;
			}
		}

		public bool IsOpen
		{
			get { return open; }
		}


		/// <summary>
		/// Subscribes only while enabled, so clicks on a disabled card are lost.
		/// </summary>
		protected void OnEnable()
		{
			button.onClickedEvent += OnClicked;
		}

		protected void OnDisable()
		{
			button.onClickedEvent -= OnClicked;
		}


		public void Open()
		{
			open = true;

			onOpenedEvent();
		}

		public void Close()
		{
			open = false;

			onClosedEvent();
		}

		public void Complete()
		{
			onCompleteEvent();
		}


		private void OnClicked()
		{
			if(!IsOpen)
			{
				clicked = true;
			}
		}
	}
}
