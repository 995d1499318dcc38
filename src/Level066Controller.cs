/*
 * Opens the room once every picture button shows its target sprite, then disables all button
 * colliders so the pictures can no longer change. With no buttons, the room opens on the first
 * check.
 */
using UnityEngine;

public class Level066Controller : MonoBehaviour
{
    public Level066PictureButton[] buttons;

    public void CheckPuzzle()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (!buttons[i].IsValid())
            {
                return;
            }
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Collider2D>().enabled = false;
        }

        AudioManager.Instance.PlaySound("Success");
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
