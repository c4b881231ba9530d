/*
 * Jigsaw piece that locks only when the spawner has chosen it as current; other pieces can be
 * dragged but never snap in.
 */
using UnityEngine;

namespace Utils
{
	public class OrderedJigsawElement : JigsawElement
	{
		[SerializeField]
		private OrderedJigsawSpawner order;

		protected override void DragBehaviour()
		{
			if(order.IsCurrent(this))
			{
				base.DragBehaviour();
			}
		}
	}
}
