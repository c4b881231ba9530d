using UnityEngine;
using Utils;

namespace Princess
{
    public class Gameboard16Controller : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] dragonSprites;                 // Array of the dragon sprites
        [SerializeField]
        private GameObject dragonWithSkeleton;          // Gameobject with the skeleton animation
        [SerializeField]
        private Utils.Jigsaw gameBoardJigsaw;           // Jigsaw
        [SerializeField]
        private SpriteRenderer spriteToChange;          // SpriteRenderer to change
        [SerializeField]
        private GeneralGameboardFunctions gameboardFunctions;   // General gameboard functions
        [SerializeField]
        private Draggable[] dragElements;               // Elements to check if dragging
        [SerializeField]
        private int delay;                              // Delay before complete animation
        [SerializeField]
        private AudioAsset completeAudio;               // Completion sound
        private AudioManager manager;                   // Audio manager

        void Start()
        {
            manager = Utils.Dependencies.Get<AudioManager>();
            gameBoardJigsaw.onJigsawCompleteEvent += StartCompleteAnim;    // On Complete sent invoke StartComplete.
        }

        void Update()
        {
            // True if any element is being dragged; false while nothing is held.
            bool hungry = false;                    // State to hold 
            foreach (Draggable drag in dragElements)
            {
                if (drag.IsDragging)
                {
                    hungry = true;
                    break;
                }
            }
            ChangeSprite(hungry);                   // Change image if the state changed
        }

        /// <summary>
        /// Reference hungry var to change the image.
        /// </summary>
        /// <param name="hungry"></param>
        private void ChangeSprite(bool hungry)
        {
            // The sprite is assigned only when it differs, so a still state writes nothing each
            // frame.
            if(hungry && spriteToChange.sprite != dragonSprites[1])
            {
                spriteToChange.sprite = dragonSprites[1];
            }
            else if (!hungry && spriteToChange.sprite != dragonSprites[0])
            {
                spriteToChange.sprite = dragonSprites[0];
            }
                
        }


        /// <summary>
        /// Start Complete Animation and disable dragon sprite.
        /// </summary>
        private void StartCompleteAnim()
        {
            // The static sprite is hidden and the skeleton version shown, so only one dragon is
            // visible.
            spriteToChange.gameObject.SetActive(false);
            dragonWithSkeleton.SetActive(true);
            // delay is an int, so it gives whole seconds; the sound starts at once.
            Invoke("CompleteGameboard", delay);
            manager.Play(completeAudio, false);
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
