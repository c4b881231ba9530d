using System.Collections.Generic;
using UnityEngine;

namespace Alverix
{
    /// <summary>
    /// Gameboard trash in the sea (game).
    /// </summary>
    public class Gameboard16 : MonoBehaviour
    {
        [SerializeField]
        private Collider2D chestCollider;          // collider of the chest
        [SerializeField]
        private Utils.AnimationController animationController;     // Animation Controller
        [SerializeField]
        private Sprite keySprite;                  // Keys' sprite
        [SerializeField]
        private int delay;                         // Delay before triggering complete
        [SerializeField]
        private string[] chestAnimationKeys;       // String array of the chest animations
        [SerializeField]
        private List<TapKey> tapKeys;              // List of tappable keys
        [SerializeField]
        private List<DraggableKey> draggableContainerKeys;     // List of draggable keys
        [SerializeField]
        private List<SpotChecker> spotCheckers;                // List of spot checkers
        [SerializeField]
        private Collider2D[] plankColliders;                   // Colliders blocking
        [SerializeField]
        private SpriteRenderer[] keyContainers;    // Key containers
        [SerializeField]
        private Collider2D[] keyContainerColliders;            // Colliders of the key containers

        // Counter for the current key
        private int keyCounter;

        // Counter for the current animation
        private int animationCounter;


        /// <summary>
        /// Loop through the lists of tap keys and spot checkers and add delegates.
        /// </summary>
        private void Start()
        {
            foreach (var key in tapKeys)
            {
                key.onKeyTapped += AddKey;
            }

            foreach (var check in spotCheckers)
            {
                check.onSpotChecked += RemoveSpot;
            }
        }

        /// <summary>
        /// Set the key sprite on the next key container and deactivate key.
        /// </summary>
        /// <param name="key"></param>
        private void AddKey(TapKey key)
        {
            // Only keys still in the list count, so a repeat tap event for the same key is
            // ignored.
            if (tapKeys.Contains(key))
            {
                // keyCounter indexes keyContainers, so keyContainers needs at least as many
                // entries as the starting number of tap keys.
                keyContainers[keyCounter].sprite = keySprite;
                key.gameObject.SetActive(false);
                tapKeys.Remove(key);
                // The planks become removable only after the last tap key has been collected.
                if (tapKeys.Count <= 0)
                {
                    EnablePlankRemoval();
                }
                // Incremented after the sprite is set, so the first key fills container 0, the
                // second container 1, and so on.
                keyCounter++;
            }
        }

        /// <summary>
        /// Remove the spot checker when done.
        /// </summary>
        /// <param name="spot"></param>
        private void RemoveSpot(SpotChecker spot)
        {
            // Remove returns false for a spot already removed, so a spot that reports again does
            // not run EnableKeys a second time.
            if (spotCheckers.Remove(spot) && spotCheckers.Count <= 0)
            {
                // Keys are enabled only after every spot has reported being dragged away.
                EnableKeys();
            }
        }

        /// <summary>
        /// Enable colliders of the planks.
        /// </summary>
        private void EnablePlankRemoval()
        {
            foreach (var collider in plankColliders)
            {
                collider.enabled = true;
            }
        }

        /// <summary>
        /// Enable colliders of the Key colliders and add delegate.
        /// </summary>
        private void EnableKeys()
        {
            // Loops over keyContainerColliders but indexes draggableContainerKeys with the same i,
            // so both lists must be the same length and in the same order.
            for (int i = 0; i < keyContainerColliders.Length; i++)
            {
                // EnableKeys runs once, when the last spot is removed, so KeyInChest is added
                // once per key.
                draggableContainerKeys[i].onChestEnter += KeyInChest;
                keyContainerColliders[i].enabled = true;
            }
            chestCollider.enabled = true;
        }

        /// <summary>
        /// Play animation when key is in chest and get the list smaller of keys.
        /// </summary>
        /// <param name="key"></param>
        private void KeyInChest(DraggableKey key)
        {
            // Keys already placed in the chest are ignored, so each key advances animationCounter
            // at most once.
            if (draggableContainerKeys.Contains(key))
            {
                key.gameObject.SetActive(false);
                // Each key plays the next chest animation in order, so chestAnimationKeys needs
                // one entry per draggable key plus one for the final animation.
                animationController.Play(chestAnimationKeys[animationCounter]);
                animationCounter++;
                draggableContainerKeys.Remove(key);
                if (draggableContainerKeys.Count <= 0)
                {
                    // delay is an int, so it gives whole seconds only.
                    Invoke("CompleteGameboard", delay);
                }
            }
        }

        /// <summary>
        /// Play the final chest animation.
        /// </summary>
        private void CompleteGameboard()
        {
            // By now animationCounter equals the starting number of draggable keys; with 3 keys
            // this plays chestAnimationKeys[3].
            animationController.Play(chestAnimationKeys[animationCounter]);
        }
    }
}
