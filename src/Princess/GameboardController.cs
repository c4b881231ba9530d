using UnityEngine;

namespace Princess
{
    public class GameboardController : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] pandaSprites;                      // Array of sprites
        [SerializeField]
        private Utils.Jigsaw gameBoardJigsaw;               // The jigsaw
        [SerializeField]
        private SpriteRenderer spriteToChange;              // The spriterenderer to change value of
        [SerializeField]
        private float changeAnimCooldown;                   // Time length for changing animation to last
        [SerializeField]
        private GeneralGameboardFunctions gameboardFunctions;   // General gameboard functions
        private float currentChangeAnimCooldown;            // Cooldown per element
        private bool sadface;                               // State trigger
        private bool completed;                             // State trigger

        void Start()
        {
            gameBoardJigsaw.onElementPlacedEvent += ChangePandaSpriteOnElement;     // Change on element placed
            gameBoardJigsaw.onJigsawCompleteEvent += PandaComplete;                 // Change on complete
            // Starts as true so Update does not reset the sprite before any piece is placed.
            sadface = true;
        }

        void Update()
        {
            // After the cooldown ends the panda returns to sprite 0, unless the jigsaw is already
            // complete.
            if(currentChangeAnimCooldown < Time.time && !sadface && !completed)
            {
                // Null selects the default sprite and sets sadface, so this runs once per
                // cooldown.
                ChangePandaSpriteOnElement(null);
            }
        }

        /// <summary>
        /// Change sprite on element moving.
        /// </summary>
        /// <param name="element"></param>
        private void ChangePandaSpriteOnElement(Utils.JigsawElement element)
        {

            if (element != null)
            {
                spriteToChange.sprite = pandaSprites[1];
                // Each placed piece restarts the cooldown, so the changed sprite lasts
                // changeAnimCooldown seconds after the latest placement.
                currentChangeAnimCooldown = Time.time + changeAnimCooldown;
                sadface = false;
            }
            else
            {
                spriteToChange.sprite = pandaSprites[0];
                sadface = true;
            }
        }

        /// <summary>
        /// Complete jigsaw. Panda gets chocomilk and GameboardComplete gets invoked.
        /// </summary>
        private void PandaComplete()
        {
            spriteToChange.sprite = pandaSprites[2];
            // Stops Update from overwriting the completion sprite.
            completed = true;
            // Waits one second so the completion sprite shows before the board completes.
            Invoke("CompleteGameboard", 1);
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
