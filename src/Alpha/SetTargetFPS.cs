/*
 * Copies the inspector-set frame rate into Application.targetFrameRate once, when the component
 * wakes.
 */
using UnityEngine;

namespace Alpha
{
	public class SetTargetFPS : MonoBehaviour
	{
		[SerializeField] private int targetFrameRate;

		protected void Awake()
		{
			Application.targetFrameRate = targetFrameRate;
		}
	}
}
