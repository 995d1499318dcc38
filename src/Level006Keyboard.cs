/*
 * Level 6 keypad object. A click opens the shared password keyboard and advances help.
 * OnLockOpened disables it, hides the keyboard and opens the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level006Keyboard : MonoBehaviour, IPointerClickHandler
{
    private void Start()
    {
        if (GameManager.Instance.GetCurrentLevel().GetID() == 6)
        {
            TutorialController.Instance.ShowMessage("Tutorial.Intro07", null);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        GetComponent<LevelKeyboardController>().ShowKeyboard();
        HelpManager.Instance.SwitchToNextFrame();
    }

    /// <summary>
    /// Has no caller in the code shown; a name-based SendMessage can reach it.
    /// </summary>
    public void OnLockOpened()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<LevelKeyboardController>().HideKeyboard();
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
