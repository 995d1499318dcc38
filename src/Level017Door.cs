/*
 * Two linked doors let the player swipe one aside in any direction, feeding the swipe into the
 * level's sequence. A drag beyond 0.8 world units from the tap locks both doors, tweens this one
 * away and records the direction. When the move ends, a finished sequence fades out the linked
 * door and opens the room. Otherwise, both doors are reset and unlocked for the next swipe.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level017Door : MonoBehaviour, IDragHandler, IPointerDownHandler {
	private Vector3 tapPosition;
	private Vector3 dragPosition;
	private float angle;
	public Level017Door linkedDoor;
	public Level017Controller levelController;
	private Vector3 normalPosition = new Vector3(-0.023f, 0.284f, 0.5f);
	private Vector3 backPosition = new Vector3(-0.023f, 0.284f, 1f);
	private bool complete;
	public LevelController controller;

	public void OnDrag(PointerEventData eventData) {
		// The collider's enabled flag serves as the lock shared with linkedDoor, so only one door
		// moves at a time.
		if (GetComponent<BoxCollider2D>().enabled) {
			// The tap and drag points both subtract transform.localPosition, so the offset cancels
			// in their difference.
			dragPosition = Camera.main.ScreenToWorldPoint(eventData.position) - transform.localPosition;
			if (Vector3.Distance(dragPosition, tapPosition) > 0.8f) {
				Lock();
				linkedDoor.Lock();
				dragPosition -= tapPosition;
				angle = Mathf.Atan2(dragPosition.y, dragPosition.x) * Mathf.Rad2Deg + 180f;
				MathHelper.SwipeDirection direction = MathHelper.AngleToDirection(angle);
				switch (direction) {
					case MathHelper.SwipeDirection.LEFT:
						transform.DOLocalMove(normalPosition + Vector3.left * 3f, 0.5f).OnComplete(OnMoveComplete);
						break;
					case MathHelper.SwipeDirection.RIGHT:
						transform.DOLocalMove(normalPosition + Vector3.right * 3f, 0.5f).OnComplete(OnMoveComplete);
						break;
					case MathHelper.SwipeDirection.UP:
						// Vertical moves travel 5 units and horizontal moves 3, each over 0.5 s
						// from normalPosition.
						transform.DOLocalMove(normalPosition + Vector3.up * 5f, 0.5f).OnComplete(OnMoveComplete);
						break;
					case MathHelper.SwipeDirection.DOWN:
						transform.DOLocalMove(normalPosition + Vector3.down * 5f, 0.5f).OnComplete(OnMoveComplete);
						break;
				}
				HelpManager.Instance.SwitchToNextFrame(1f);
				enabled = false;
				// The result is stored, so OnMoveComplete can choose between finishing and
				// resetting once the tween ends.
				complete = levelController.EnterDirection(direction);
				AudioManager.Instance.PlaySound("WindShort");
			}
		}
	}

	public void Lock() {
		GetComponent<BoxCollider2D>().enabled = false;
	}

	public void Unlock() {
		GetComponent<BoxCollider2D>().enabled = true;
	}

	private void OnMoveComplete() {
		if (complete) {
			// The room opens when the door sprite finishes fading, and child sprites fade
			// alongside it.
			linkedDoor.gameObject.GetComponent<SpriteRenderer>().DOFade(0f, 1f).OnComplete(() => {
				GameManager.Instance.GetCurrentLevel().OpenRoom();
			});
			for (int i = 0; i < linkedDoor.gameObject.transform.childCount; i++) {
				linkedDoor.gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().DOFade(0f, 1f);
			}
		} else {
			enabled = true;
			// backPosition differs from normalPosition only in Z (1 instead of 0.5), so the two
			// doors trade depth before both are unlocked.
			transform.localPosition = backPosition;
			linkedDoor.transform.localPosition = normalPosition;
			Unlock();
			linkedDoor.Unlock();
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
		tapPosition = Camera.main.ScreenToWorldPoint(eventData.position) - transform.localPosition;
	}
}
