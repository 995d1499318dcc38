/*
 * When unlocked, hides the keyboard through its controller and opens the current level's room.
 */
using UnityEngine;

public class Level056Keyboard : MonoBehaviour
{
    public LevelKeyboardController controller;

    public void OnUnlocked()
    {
        controller.HideKeyboard();

        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
