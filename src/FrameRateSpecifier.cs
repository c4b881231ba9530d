/*
 * Sets the app's target frame rate once on Awake, raising any Inspector value below 30 to 30
 * first.
 */
using UnityEngine;

public class FrameRateSpecifier : MonoBehaviour
{
    [SerializeField] private int frameRate = default;

    void Awake()
    {
        if (frameRate < 30)
        {
            frameRate = 30;
        }
        Application.targetFrameRate = frameRate;
    }
}
