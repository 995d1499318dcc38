/*
 * Opens a rotating-ring mini game when the box is clicked, and swaps in the opened box once both
 * rings sit near zero degrees. Clicking disables the box collider, so the mini game opens only
 * once. CheckPuzzle must be called after the rings move. On success, the mini game shrinks away
 * before anything else changes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level010Box : MonoBehaviour, IPointerClickHandler {
	public Transform ring03;
	public Transform ring04;
	public Transform miniGame;
	public GameObject openedBox;

	/// <summary>
	/// True when targetAngle lies strictly within delta of requiredAngle. When the window dips
	/// below zero, it wraps past 360: with required 0 and delta 10, k is 350, so 355 and 5 pass and
	/// 15 fails.
	/// </summary>
	public bool AngleNear(float targetAngle, float requiredAngle, float delta = 10f) {
		if (requiredAngle - delta < 0) {
			float k = 360f - (delta - requiredAngle);
			if ((targetAngle <= 360f && targetAngle > k) || (targetAngle >= 0f && targetAngle < requiredAngle + delta)) {
				return true;
			}
		} else if (targetAngle > requiredAngle - delta && targetAngle < requiredAngle + delta) {
			return true;
		}
		return false;
	}

	public void CheckPuzzle() {
		if (AngleNear(ring03.localRotation.eulerAngles.z, 0)) {
			if (AngleNear(ring04.localRotation.eulerAngles.z, 0)) {
				// The scale tween runs for one second, and the scene swap waits for it to
				// complete.
				miniGame.DOScale(0f, 1f).OnComplete(() => {
					miniGame.gameObject.SetActive(false);
					openedBox.SetActive(true);
					gameObject.SetActive(false);
					AudioManager.Instance.PlaySound("Creak");
				});
			}
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		GetComponent<BoxCollider2D>().enabled = false;
		miniGame.gameObject.SetActive(true);
		miniGame.DOScale(1f, 0.5f);
		AudioManager.Instance.PlaySound("Wind");
		HelpManager.Instance.SwitchToNextFrame(0.6f);
	}
}
