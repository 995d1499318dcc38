/*
 * Lets the player pull a rope up and down by dragging, and moves a mirror the opposite way by the
 * same amount. OnPointerDown must run first, because it records the tap point and both start
 * positions that each drag is measured from.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level013Rope : MonoBehaviour, IDragHandler, IPointerDownHandler, IBeginDragHandler {
	private Vector3 tapPosition;
	private Vector3 initialPosition;
	private Vector3 initialMirrorPosition;
	public Transform mirror;

	public void OnDrag(PointerEventData eventData) {
		Vector3 newPosition = Camera.main.ScreenToWorldPoint(eventData.position);
		// The rope moves by the pointer's world-space Y offset from the tap, clamped to
		// 2.3–3.872051. For example, from 3.5 a downward drag of 0.8 gives 2.7.
		float newY = initialPosition.y + newPosition.y - tapPosition.y;
		if (newY > 3.872051f) {
			newY = 3.872051f;
		} else if (newY < 2.3f) {
			newY = 2.3f;
		}
		// Disabling the component stops further drag events once the help step is reached.
		if (HelpManager.Instance.HelpVisible() && newY <= 2.4f) {
			enabled = false;
			HelpManager.Instance.SwitchToNextFrame();
		}
		transform.localPosition = new Vector3(initialPosition.x, newY, initialPosition.z);
		// The mirror rises as far as the rope falls: in the 0.8 example, the mirror's Y grows by
		// 0.8.
		mirror.localPosition = new Vector3(initialMirrorPosition.x, initialMirrorPosition.y + initialPosition.y - transform.localPosition.y, initialMirrorPosition.z);
	}

	public void OnPointerDown(PointerEventData eventData) {
		tapPosition = Camera.main.ScreenToWorldPoint(eventData.position);
		initialPosition = transform.localPosition;
		initialMirrorPosition = mirror.localPosition;
	}

	public void OnBeginDrag(PointerEventData eventData) {
		AudioManager.Instance.PlaySound("Pull");
	}
}
