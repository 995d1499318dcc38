/*
 * Fills a bar while both level 7 buttons are held, then opens the room once the fill is done.
 */
using UnityEngine;

public class Level007Indicator : MonoBehaviour
{
    public Level007Button[] buttons;
    public Transform fill;

    private float progress;
    private float speed = 0.3f;
    private float maxScale = 1.32f;

    private void Update()
    {
        if (buttons.Length == 2 && buttons[0] != null && buttons[1] != null &&
            buttons[0].activated && buttons[1].activated && progress < 1.0f)
        {
            // At 0.3 per second, both buttons must be held for about 3.33 seconds in total. For
            // example, progress 0.5 gives a fill scale of 0.66.
            progress += Time.deltaTime * speed;
            fill.localScale = new Vector3(progress * maxScale, 1.0f, 1.0f);
        }
        else if (progress >= 1.0f)
        {
            // Reached on the frame after progress reaches 1; disabling the component makes the
            // room open only once.
            enabled = false;
            GameManager.Instance.GetCurrentLevel().OpenRoom();
            HelpManager.Instance.SwitchToNextFrame();
        }
    }
}
