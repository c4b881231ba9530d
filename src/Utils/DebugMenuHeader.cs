using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Draws the debug menu's tabs, one per component, and its close button.
	/// </summary>
	public class DebugMenuHeader
	{
		private readonly DebugMenu menu;
		private readonly DebugMenuComponent[] components;
		private int selected;

		public DebugMenuHeader(DebugMenu menu, DebugMenuComponent[] components)
		{
			this.menu = menu;
			this.components = components;
		}

		/// <summary>
		/// Returns the component whose tab is selected.
		/// </summary>
		public DebugMenuComponent Draw(Rect context)
		{
			var button = context;
			button.width = context.width / (this.components.Length + 1);

			for (var i = 0; i < this.components.Length; ++i)
			{
				if (GUI.Button(button, this.components[i].name))
					this.selected = i;
				button.x += button.width;
			}

			if (GUI.Button(button, "Close"))
				this.menu.IsOpen = false;

			return this.components[this.selected];
		}
	}
}
