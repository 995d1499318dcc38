/*
 * A click turns a section by 90 degrees with a half-second tween and asks the controller to check
 * after it. The locked flag ignores clicks during the turn. Start applies the initial index
 * instantly.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level019Section : MonoBehaviour, IPointerClickHandler {
	public int rotationIndex;
	public Level019Controller controller;
	private bool locked;

	private void Start() {
		UpdateRotation(true);
	}

	public void UpdateRotation(bool instant = true) {
		if (instant) {
			// Index 0–3 maps to 0, 90, 180 or 270 degrees on Z.
			transform.eulerAngles = new Vector3(0, 0, rotationIndex * 90);
		} else {
			locked = true;
			HelpManager.Instance.SwitchToNextFrame(0.6f);
			transform.DORotate(new Vector3(0, 0, rotationIndex * 90), 0.5f).OnComplete(() => {
				controller.Check();
				locked = false;
			});
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (!locked) {
			rotationIndex++;
			// It wraps from 3 back to 0, so four clicks return the section to its solved angle.
			if (rotationIndex == 4) {
				rotationIndex = 0;
			}
			UpdateRotation(false);
			AudioManager.Instance.PlaySound("Impulse");
		}
	}
}
