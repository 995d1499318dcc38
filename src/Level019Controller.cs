/*
 * Finishes the puzzle when every section has rotationIndex 0: it plays a success sound, then
 * shrinks to 0.2 and moves to a fixed point over one second, opening the room when the shrink
 * ends.
 */
using DG.Tweening;
using UnityEngine;

public class Level019Controller : MonoBehaviour {
	public Level019Section[] sections;
	public LevelController controller;

	public void Check() {
		for (int i = 0; i < sections.Length; i++) {
			if (sections[i].rotationIndex != 0) {
				return;
			}
		}

		AudioManager.Instance.PlaySound("Success");
		transform.DOScale(0.2f, 1f).OnComplete(() => {
			controller.OpenRoom();
		});
		transform.DOLocalMove(new Vector3(-1.72f, 0.58f, -0.1f), 1f);
	}
}
