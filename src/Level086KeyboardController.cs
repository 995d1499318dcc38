/*
 * Shows a keypad when the object is clicked and advances the help frame. When the lock opens, the
 * keypad is hidden, the click collider is turned off and, after a one-second wait, the tip slides
 * away and the room opens.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level086KeyboardController : MonoBehaviour, IPointerClickHandler {
    [SerializeField]
    private Transform _tip;

    public void OnPointerClick(PointerEventData eventData) {
        GetComponent<LevelKeyboardController>().ShowKeyboard();
        HelpManager.Instance.SwitchToNextFrame();
    }

    public void OnLockOpened() {
        StartCoroutine(Open());
    }

    private IEnumerator Open() {
        GetComponent<LevelKeyboardController>().HideKeyboard();
        // The collider is disabled at once, so taps during the wait and the slide cannot reopen
        // the keypad.
        GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(1f);
        AudioManager.Instance.PlaySound("Wind");
        // The room opens only from the tween's OnComplete, after the one-second slide ends.
        _tip.DOLocalMoveX(5f, 1.0f).SetEase(Ease.InBack).OnComplete(() => {
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        });
    }
}
