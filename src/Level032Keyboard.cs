/*
 * A click opens the keyboard from the LevelKeyboardController on this object. OnLockOpened
 * disables the box collider so the keyboard cannot reopen, hides the keyboard, opens the room and
 * fades the hint.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level032Keyboard : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer hint;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        GetComponent<LevelKeyboardController>().ShowKeyboard();
        HelpManager.Instance.SwitchToNextFrame();
    }

    public void OnLockOpened()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<LevelKeyboardController>().HideKeyboard();
        GameManager.Instance.GetCurrentLevel().OpenRoom();
        hint.DOFade(0f, 0.2f);
    }
}
