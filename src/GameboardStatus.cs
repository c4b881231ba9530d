/*
 * Holds a static current gameboard index, starting at -1; GameboardCompletion reads it when
 * marking a board complete.
 */
using UnityEngine;

public class GameboardStatus : MonoBehaviour
{
    public static int currentGameboard = -1;
}
