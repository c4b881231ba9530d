/*
 * Opens an on-screen debug menu once three fingers are held for three seconds. Awake collects the
 * child DebugMenuComponents and calls OnCreate on each before any drawing. While the menu is open,
 * OnGUI draws a box, a 60-pixel header from DebugMenuHeader, and below it the component the header
 * returns.
 */
using UnityEngine;

namespace Utils
{
	public class DebugMenu : MonoBehaviour
	{
		private DebugMenuComponent[] components;
		private DebugMenuHeader headerDrawer;
		private float? touchStartTime = null;
		
		private const float REQUIRED_TOUCH_TIME = 3f;
		private const int REQUIRED_TOUCHES = 3;
		
		private bool isOpen;
		public bool IsOpen
		{
			get { return this.isOpen; }
			set { this.isOpen = value; }
		}
		
		protected void Awake()
		{
			this.components = GetComponentsInChildren<DebugMenuComponent>();
			this.headerDrawer = new DebugMenuHeader(this, this.components);

			foreach (var component in this.components)
				component.OnCreate();
		}

		protected void Update()
		{
			HandleDebugTouches();
		}

		protected void OnGUI()
		{
			if (this.IsOpen)
			{
				// On a 1000x600 screen the box is 930x530 at (35,35); the content area starts 70
				// pixels lower and is 910x450.
				var context = new Rect(35, 35, Screen.width - 70, Screen.height - 70);
				GUI.Box(context, string.Empty);
				
				var headerContext = context;
				headerContext.x += 10;
				headerContext.width -= 20;
				headerContext.height = 60;
				var visibleComponent = this.headerDrawer.Draw(headerContext);
				
				var contentContext = context;
				contentContext.y += 70;
				contentContext.x += 10;
				contentContext.width -= 20;
				contentContext.height -= 80;
				visibleComponent.Draw(contentContext);
			}
		}

		private void HandleDebugTouches()
		{
			// The timer restarts whenever the touch count is not three, so lifting one finger
			// resets it. Nothing in this method closes the menu.
			if (Input.touchCount == REQUIRED_TOUCHES)
			{
				if (this.touchStartTime == null)
				{
					this.touchStartTime = Time.time;
				}
				else if (this.touchStartTime != null && Time.time >= this.touchStartTime + REQUIRED_TOUCH_TIME)
				{
					this.touchStartTime = null;
					this.IsOpen = true;
				}
			}
			else
			{
				this.touchStartTime = null;
			}
		}
	}
}
