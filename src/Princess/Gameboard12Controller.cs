using UnityEngine;

namespace Princess
{
    public class Gameboard12Controller : MonoBehaviour
    {

        [SerializeField]
        private Sprite[] lionSprites;                   // Array of the lion sprites
        [SerializeField]
        private Sprite[] tigerSprites;                  // Array of the tiger sprites
        [SerializeField]
        private Utils.Jigsaw gameBoardJigsaw;           // Jigsaw
        [SerializeField]
        private SpriteRenderer lion;                    // The lion spriteRenderer
        [SerializeField]
        private SpriteRenderer tiger;                   // The tiger spriteRenderer
        [SerializeField]
        private SpriteRenderer tigerAndLion;            // The tigerandlion spriteRenderer
        [SerializeField]
        private GameObject hearth;                      // The hearth gameobject
        [SerializeField]
        private GeneralGameboardFunctions gameboardFunctions;   // General gameboard functions
        [SerializeField]
        private Utils.Draggable lionDraggable;          // Draggable to check for dragging state
        [SerializeField]
        private float completeAnimDelay;                // Seconds delay per frame of change
        [SerializeField]
        private Sprite[] completeAnimSprites;           // Array of sprites for animation
        private int counter;                            // Counters to keep track
        private int animCounter;                        // Counter to keep track

        private enum EmotionState                       // State to keep track
        {
            Happy,
            Sad
        }
        private EmotionState currentState;              // Current state

        void Start()
        {
            gameBoardJigsaw.onJigsawCompleteEvent += GameboardComplete;
        }

        void Update()
        {
            // The state before this frame, to detect a change.
            EmotionState startHolder = currentState;        // Hold the state
            if (lionDraggable.IsDragging)                   // Change state
            {
                currentState = EmotionState.Happy;
            }
            else
            {
                currentState = EmotionState.Sad;
            }
            // Sprites are set only on a change; since the state starts as Happy, the first frame
            // without a drag sets the Sad sprites.
            if (startHolder != currentState)                // If state changed change sprite
            {
                ChangeSprite();
            }
        }

        /// <summary>
        /// Change the sprite according to emotion.
        /// </summary>
        private void ChangeSprite()
        {
            if (currentState == EmotionState.Happy)
            {
                lion.sprite = lionSprites[1];
                tiger.sprite = tigerSprites[1];
            }
            else if (currentState == EmotionState.Sad)
            {
                lion.sprite = lionSprites[0];
                tiger.sprite = tigerSprites[0];
            }
        }

        /// <summary>
        /// Gameboard Complete.
        /// </summary>
        private void GameboardComplete()
        {
            tigerAndLion.gameObject.SetActive(true);
            hearth.SetActive(true);
            lion.gameObject.SetActive(false);
            tiger.gameObject.SetActive(false);
            StartCompleteAnim();
        }

        /// <summary>
        /// Animate the start by looping over sprite array.
        /// </summary>
        private void StartCompleteAnim()
        {
            // Runs exactly 20 frames, cycling through completeAnimSprites, then completes; with
            // 0.1 s delay that takes about 2 seconds.
            if (animCounter != 20)
            {
                tigerAndLion.sprite = completeAnimSprites[counter];
                counter++;
                // Wraps to the first sprite, so the animation loops when it has fewer than 20
                // frames.
                if (counter > completeAnimSprites.Length - 1)
                {
                    counter = 0;
                }
                animCounter++;
                Invoke("StartCompleteAnim", completeAnimDelay);
            }
            else
            {
                CompleteGameboard();
            }
        }

        /// <summary>
        /// Complete gameboard.
        /// </summary>
        private void CompleteGameboard()
        {
            gameboardFunctions.CompletedGameboard();
        }
    }
}
