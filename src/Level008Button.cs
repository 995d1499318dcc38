/*
 * Level 8 memory puzzle. Clicking the button plays the cells of a fixed sequence one after
 * another. Level008Cell reports each clicked cell through EnterValue, which opens the room once
 * the whole sequence is matched and restarts it on any mistake. Lock and Unlock keep clicks out
 * while a demo or a cell flash is running.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level008Button : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer[] cells;

    public Sprite stateOn;
    public Sprite stateOff;
    
    public bool locked { get; private set; }

    /// <summary>
    /// Indices into cells; a value may repeat, so the same cell can flash more than once.
    /// </summary>
    private int[] sequence = { 0, 2, 7, 2, 3, 4, 1 };
    private int currentIndex;

    public void EnterValue(int id)
    {
        // A wrong cell restarts the match from the first entry, shakes the level and plays an
        // error.
        if (sequence[currentIndex] == id)
        {
            currentIndex++;
            if (currentIndex >= sequence.Length)
            {
                // After success, the button and every cell component are disabled, so no further
                // input is taken.
                enabled = false;
                
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i].gameObject.GetComponent<Level008Cell>().enabled = false;
                }
                
                GameManager.Instance.GetCurrentLevel().OpenRoom();
            }
        }
        else
        {
            currentIndex = 0;
            GameManager.Instance.GetCurrentLevel().Shake(1.0f, 0.2f);
            AudioManager.Instance.PlaySound("Error");
        }
    }

    public void Lock()
    {
        locked = true;
    }

    public void Unlock()
    {
        locked = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!locked)
        {
            Lock();
            GetComponent<SpriteRenderer>().sprite = stateOn;
            for (int i = 0; i < (sequence.Length - 1); i++)
            {
                 // Step i fades in at 0.7 × i seconds and out 0.7 seconds later. For example, step
                 // 3 shows from 2.1 to 2.8 s.
                 cells[sequence[i]].DOFade(1.0f, 0.7f).SetDelay(0.7f * i).OnStart( () =>
                {
                    AudioManager.Instance.PlaySound("Impulse");
                });

                cells[sequence[i]].DOFade(0.0f, 0.7f).SetDelay(0.7f * i + 0.7f);

            }
            
            // The last step is separate so that its fade-out can end the demo: it resets progress,
            // restores the sprite and unlocks.
            cells[sequence[sequence.Length - 1]].DOFade(1.0f, 0.7f).SetDelay(0.7f * (sequence.Length - 1)).OnStart( () =>
            {
                AudioManager.Instance.PlaySound("Impulse");
            });
            cells[sequence[sequence.Length - 1]].DOFade(0.0f, 0.7f).SetDelay(0.7f * (sequence.Length - 1) + 0.7f).OnComplete(
                () =>
                {
                    currentIndex = 0;
                    GetComponent<SpriteRenderer>().sprite = stateOff;
                    Unlock();
                });
        }
    }
}
