using System.Collections.Generic;
using UnityEngine;

public class MainMenuAnimation : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer spriteRenderer;      // SR to change sprite
    [SerializeField]
    private List<Sprite> incompleteAnim = new List<Sprite>();       // Sprites for incompleteAnim
    [SerializeField]
    private List<Sprite> completeAnim = new List<Sprite>();         // Sprites for completeAnim
    private bool complete;                                          // State
    [SerializeField]
    private bool randomStart = true;                                // Indication for random start
    private int curSprite;                                          // Current sprite
    [SerializeField]
    private float timeBetweenSprites = 0.5f;                        // Time between sprites


    void Start()
    {
        float randomStartTime = 0;

        if (randomStart)        // If indication do random start
        {
            // Random.Range with ints excludes 5, so the value is 1 to 4; divided by 10 the delay
            // is 0.1 to 0.4 seconds.
            randomStartTime = Random.Range(1, 5);       // Select from 4 possible delays
            randomStartTime /= 10;
        }

        // Shows the first frame; the repeating calls start one frame time later, so it is not
        // skipped at once.
        Invoke("NextSprite", randomStartTime);
        InvokeRepeating("NextSprite", randomStartTime + timeBetweenSprites, timeBetweenSprites);         // Invoke repeating
    }

    /// <summary>
    /// Change animation to completed or incomplete.
    /// </summary>
    public void ChangeAnimation(bool isCompleted)
    {
        complete = isCompleted;
        // Cancels both pending calls before restarting at frame 0 of the new list.
        CancelInvoke("NextSprite");
        // Reset because the two lists can differ in length, and an old index could overrun the
        // shorter one.
        curSprite = 0;
        InvokeRepeating("NextSprite", 0, timeBetweenSprites);
    }
    
    /// <summary>
    /// Iterate other list.
    /// </summary>
    private void NextSprite()
    {
        if(complete)
        {
            spriteRenderer.sprite = completeAnim[curSprite];
            // Wraps to frame 0 after the last frame.
            if (curSprite < completeAnim.Count - 1)
            {
                curSprite++;
            }
            else
            {
                curSprite = 0;
            }
        }
        else
        {
            spriteRenderer.sprite = incompleteAnim[curSprite];
            if (curSprite < incompleteAnim.Count - 1)
            {
                curSprite++;
            }
            else
            {
                curSprite = 0;
            }
        }
    }
}
