/*
 * Extends Draggable so that, each frame after the base update, the key raises onChestEnter with
 * itself while it is within 3 world units of chestTransform.
 */
using UnityEngine;
using Utils;

namespace Alverix
{
    public class DraggableKey : Draggable
    {
        [SerializeField]
        Transform chestTransform;

        public event OnChestEnter onChestEnter;
        public delegate void OnChestEnter(DraggableKey value);
		
            protected override void Update ()
        {
            base.Update();

            if(Vector3.Distance(chestTransform.position, transform.position) < 3)
            {
                if (onChestEnter != null)
                {
                    onChestEnter(this);
                }
            }
        }
    }
}
