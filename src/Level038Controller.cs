/*
 * Each tapped box is checked against the expected position in sequence. A match opens the box and
 * moves on; a mismatch closes every open box, plays an error and starts again from the first.
 */
using UnityEngine;

public class Level038Controller : MonoBehaviour
{
    public Level038Box[] sequence;
    public int index;

    public void TapOnBox(Level038Box box)
    {
        // Example with sequence A, B, C: tapping A then B opens both. Tapping A again, or C first,
        // resets everything.
        if (this.sequence[this.index].Equals(box))
        {
            box.Open();
            this.index++;
            if (this.index >= this.sequence.Length)
            {
                // Once the last box opens, every box component is disabled.
                for (int i = 0; i < this.sequence.Length; i++)
                {
                    this.sequence[i].enabled = false;
                }
            }
        }
        else
        {
            this.index = 0;
            for (int i = 0; i < this.sequence.Length; i++)
            {
                if (this.sequence[i].IsOpened())
                {
                    this.sequence[i].Close();
                }
            }
            AudioManager.Instance.PlaySound("Error");
        }
    }
}
