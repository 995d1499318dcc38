/*
 * A ball cell shrinks its ball when clicked and reports itself to the controller after the shrink.
 * Deselect restores the ball and allows clicking again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level020Cell : MonoBehaviour, IPointerClickHandler {
	public SpriteRenderer ball;
	public GameObject ok;
	public Level020Controller controller;
	private bool selected;

	private void Start() {
		// Start replaces the ball and ok references with the first and second children, so the
		// cell needs at least two children, and the first needs a SpriteRenderer.
		ball = transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
		ok = transform.GetChild(1).gameObject;
	}

	public void Deselect() {
		ball.transform.DOScale(1, 0.5f);
		selected = false;
	}

	public bool Selected() {
		return selected;
	}

	public void OnPointerClick(PointerEventData eventData) {
		// The selected flag allows one selection until Deselect clears it.
		if (!selected) {
			selected = true;
			AudioManager.Instance.PlaySound("Button");
			HelpManager.Instance.SwitchToNextFrame(0.6f);
			ball.transform.DOScale(0.8f, 0.5f).OnComplete(() => {
				controller.SelectCell(this);
			});
		}
	}
}
