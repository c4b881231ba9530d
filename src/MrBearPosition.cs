/*
 * Moves the object once at start so it sits near the camera's bottom-left viewport corner, offset
 * right by twice its x scale and up by 29 times its y scale.
 */
using UnityEngine;

public class MrBearPosition : MonoBehaviour

{
    [SerializeField]
    private Camera cam;

    // Use this for initialization
    void Start()
    {
        float distance_Y = transform.localPosition.y - cam.transform.localPosition.y;
        float distance_X = transform.localPosition.x - cam.transform.localPosition.x;
        float screen_Left =  cam.ViewportToWorldPoint(new Vector3(0, 0, distance_Y)).x;
        float screen_Bottom =  cam.ViewportToWorldPoint(new Vector3(0, 0, distance_X)).y;
        float boundScale_X = 2*transform.localScale.x;
        float boundScale_Y = 29 * transform.localScale.y;
        transform.localPosition = new Vector2(screen_Left + boundScale_X, screen_Bottom + boundScale_Y);
    }
}
