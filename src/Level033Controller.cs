/*
 * Needs the buttons pressed in the order of sequence. locked ignores presses during a wrong-press
 * shake, and after the final press, when it is never cleared.
 */
using DG.Tweening;
using UnityEngine;

public class Level033Controller : MonoBehaviour
{
    public Level033Button[] sequence;
    private int index = 0;
    private bool locked = false;

    public void PressButton(Level033Button button)
    {
        if (!locked)
        {
            locked = true;
            // With sequence A, B, C: pressing A then B gives index 2. Pressing A next instead
            // shakes the panel and restarts at 0.
            if (sequence[index].Equals(button))
            {
                index++;
                if (index >= sequence.Length)
                {
                    AudioManager.Instance.PlaySound("Success");
                    transform.DOScale(0f, 1f).OnComplete(() =>
                    {
                        GameManager.Instance.GetCurrentLevel().OpenRoom();
                    });
                }
                else
                {
                    locked = false;
                }
            }
            else
            {
                AudioManager.Instance.PlaySound("Error");
                // Presses unlock only when the 0.4 s shake ends; index is reset immediately.
                transform.DOShakeRotation(0.4f, 15f, 10, 90).OnComplete(() => { locked = false; });
                index = 0;
            }
        }
    }
}
