/*
 * A Draggable that, when dragged onto or past the rectangle between boundsBottomLeft and
 * boundsTopRight, reports itself through onDestroy, ends the drag and disables its tap area. If
 * goOutOfScreen is set, FixedUpdate then slides it away from its start position until no camera
 * sees it.
 */
using System.Security.AccessControl;
using UnityEngine;
using Utils;

public class DraggableOutOfBounds : Draggable
{
    [SerializeField]
    Vector2 boundsTopRight;
    [SerializeField]
    Vector2 boundsBottomLeft;
    [SerializeField]
    bool goOutOfScreen;

    bool isGoingOutOfScreen;

    Vector2 startPos;
    Vector2 movement;

    public event OnDestroy onDestroy;
    public delegate void OnDestroy(DraggableOutOfBounds value);

    // Use this for initialization
    void Start ()
    {
        startPos = transform.position;
    }
	
	// Update is called once per frame
	protected override void Update ()
	{
	    base.Update();

        if (IsDragging)
	    {
	        Vector2 currentPos;

            if(Input.touchCount != 0)
            {
                currentPos = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
            }
            else
            {
                currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }

            // Touching a bound exactly counts as being outside.
            if (currentPos.x >= boundsTopRight.x || currentPos.x <= boundsBottomLeft.x || currentPos.y >= boundsTopRight.y || currentPos.y <= boundsBottomLeft.y)
	        {                
                // With no subscriber nothing happens here, and the object stays draggable beyond
                // the bounds.
                if (onDestroy != null)
	            {
	                onDestroy(this);
	                OnTapReleased();

	                tapArea.enabled = false;
	                isGoingOutOfScreen = true;

	                // If it starts at (0,0) and leaves at (3,4), the direction is (0.6,0.8), and
	                // FixedUpdate moves a tenth of that, 0.1 unit per physics step.
	                movement = transform.position;
	                movement -= startPos;
	                movement = movement.normalized;
	            }
	        }
	    }
               
	}

    void FixedUpdate()
    {
        if(goOutOfScreen && isGoingOutOfScreen)
        {
            transform.Translate(movement / 10);
        }
    }

    private void OnBecameInvisible()
    {
        isGoingOutOfScreen = false;
    }
}
