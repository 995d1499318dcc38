/*
 * The puzzle is solved when every button's index equals its requiredIndex. The first mismatch
 * returns at once; otherwise all buttons are disabled, a spell plays and the room opens.
 */
using UnityEngine;

public class Level035Controller : MonoBehaviour
{
    public Sprite[] colors;
    public Level035Button[] buttons;

    public void Check()
    {
        for (int i = 0; i < this.buttons.Length; i++)
        {
            if (this.buttons[i].requiredIndex != this.buttons[i].index)
            {
                return;
            }
        }
        // Disabling starts only after a full pass finds no mismatch.
        for (int i = 0; i < this.buttons.Length; i++)
        {
            this.buttons[i].enabled = false;
        }
        AudioManager.Instance.PlaySound("Spell");
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
