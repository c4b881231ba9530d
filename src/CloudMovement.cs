/*
 * Drifts the object rightwards at a random speed chosen once at Start, and wraps it back to x =
 * startOfScreen once it passes endOfScreen.
 */
using UnityEngine;

public class CloudMovement : MonoBehaviour
{
    private float speed;

    [SerializeField]
    private float minSpeed;

    [SerializeField]
    private float maxSpeed;

    [SerializeField]
    private int startOfScreen;

    [SerializeField]
    private int endOfScreen;

    void Start()
    {
		// A zero in the inspector counts as unset, so the range falls back to 0.05 to 0.15 units
		// per frame.
		if (minSpeed == 0) {
			minSpeed = 0.05f;
		}

		if (maxSpeed == 0) {
			maxSpeed = 0.15f;
		}

		speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
    }

    // Update is called once per frame
    void Update ()
    {
        if (transform.position.x > endOfScreen)
        {
            transform.position = new Vector3(startOfScreen, transform.position.y, transform.position.z);
        }
        transform.Translate(Vector2.right * speed);
	}
}
