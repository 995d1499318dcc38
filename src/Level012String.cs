/*
 * A clickable string passes each click to its controller and plays its pluck animation only when
 * the note is accepted. The collider stays off until the animation ends, so one string cannot be
 * counted twice in a row.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level012String : MonoBehaviour, IPointerClickHandler {
	private SpriteRenderer renderer2d;
	private Collider2D collider2d;

	public int id;
	public Level012Controller controller;

	private void Start() {
		renderer2d = GetComponent<SpriteRenderer>();
		collider2d = GetComponent<Collider2D>();
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (!controller.locked) {
			if (controller.ExecuteString(this)) {
				HelpManager.Instance.SwitchToNextFrame();
				collider2d.enabled = false;
				Play();
			}
		}
	}

	public void Play() {
		AudioManager.Instance.PlaySound("String");
		// It widens to 3 and half-fades in 0.3 s, then narrows to 0.5 and fades out over one
		// second, for 1.3 s in all.
		transform.DOScaleX(3, 0.3f);
		renderer2d.DOFade(0.5f, 0.3f);
		transform.DOScaleX(0.5f, 1f).SetDelay(0.3f).OnComplete(() => {
			collider2d.enabled = true;
		});
		renderer2d.DOFade(0f, 1f).SetDelay(0.3f);
	}
}
