/*
 * A click disables the door's collider and the handle's collider, opens the current level's room
 * and advances the help frames.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level055Door : MonoBehaviour, IPointerClickHandler
{
    public Collider2D handleCollider;

    public void OnPointerClick(PointerEventData eventData)
    {
        GetComponent<Collider2D>().enabled = false;
        GameManager.Instance.GetCurrentLevel().OpenRoom();
        handleCollider.enabled = false;
        HelpManager.Instance.SwitchToNextFrame();
    }
}
