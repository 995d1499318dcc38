/*
 * Clicking the door opens the room, but only once the piano is raised to local Y 3.2 or more, the
 * level at which the valve stops working.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level015Door : MonoBehaviour, IPointerClickHandler {
	public Transform piano;
	public BoxCollider2D valveCollider;

	public void OnPointerClick(PointerEventData eventData) {
		if (piano.localPosition.y >= 3.2f) {
			GameManager.Instance.GetCurrentLevel().OpenRoom();
			valveCollider.enabled = false;
			HelpManager.Instance.SwitchToNextFrame();
		}
	}
}
