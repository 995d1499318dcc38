/*
 * Unlock callback that hides the linked keyboard and opens the current level's room.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level024Controller : MonoBehaviour
{
    public LevelKeyboardController controller;

    public void OnUnlocked()
    {
        controller.HideKeyboard();
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
