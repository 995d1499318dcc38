/*
 * Clicking the screen opens the box once both tapes are placed. The box's active state keeps the
 * sound and help step from repeating.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level043TouchScreen : MonoBehaviour, IPointerClickHandler
{
    public GameObject openedBox;
    public Level043Tape[] tapes;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the first two entries of tapes are checked.
        if (!this.openedBox.activeSelf && this.tapes[0].placed && this.tapes[1].placed)
        {
            this.openedBox.SetActive(true);
            AudioManager.Instance.PlaySound("Impulse");
            HelpManager.Instance.SwitchToNextFrame();
        }
    }
}
