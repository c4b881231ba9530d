using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Reads the pointer from the first touch, or from the mouse when nothing touches the screen.
	/// </summary>
	public static class TapUtils
	{
		public static Vector2 GetUITapPosition()
		{
			if(Input.touchCount > 0)
			{
				return Input.GetTouch(0).position;
			}

			return Input.mousePosition;
		}

		public static Vector2 GetWorldTapPosition()
		{
			return Camera.main.ScreenToWorldPoint(GetUITapPosition());
		}

		public static bool IsHeld()
		{
			return Input.touchCount > 0 || Input.GetMouseButton(0);
		}

		public static bool Contains(Bounds bounds, Vector2 position)
		{
			return bounds.Contains(new Vector3(position.x, position.y, bounds.center.z));
		}

		/// <summary>
		/// True in the frame a press begins inside the bounds.
		/// </summary>
		public static bool OnTapPressed(Bounds bounds, Vector2 position)
		{
			bool began = Input.touchCount > 0 ? Input.GetTouch(0).phase == TouchPhase.Began : Input.GetMouseButtonDown(0);
			return began && Contains(bounds, position);
		}

		/// <summary>
		/// True once the pointer is lifted, wherever it is, so no press stays held.
		/// </summary>
		public static bool OnTapReleased(Bounds bounds, Vector2 position)
		{
			return !IsHeld();
		}
	}
}
