/*
 * Exposes a gameboard number set in the Inspector through a read-only ID property.
 */
using UnityEngine;

namespace Alverix
{
    public class Gameboard : MonoBehaviour
    {
        [SerializeField] private int gameboardId = default;
        public int ID
        {
            get { return gameboardId; }
        }
    }
}
