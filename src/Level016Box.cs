/*
 * A clicked box slides to its target position once and can enable another collider.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level016Box : MonoBehaviour, IPointerClickHandler {
	public Vector3 targetPosition;
	public BoxCollider2D targetCollider;

	public void OnPointerClick(PointerEventData eventData) {
		// Turning off its own collider keeps the box from reacting to a second click.
		GetComponent<PolygonCollider2D>().enabled = false;
		transform.DOLocalMove(targetPosition, 1f);
		if (targetCollider != null) {
			targetCollider.enabled = true;
		}
		AudioManager.Instance.PlaySound("ShelveOpen");
		HelpManager.Instance.SwitchToNextFrame(1.1f);
	}
}
