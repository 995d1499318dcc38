/*
 * Opens the room once every node holds its required element. Nodes call CheckPuzzle after each
 * move finishes.
 */
using DG.Tweening;
using UnityEngine;

public class Level014Controller : MonoBehaviour {
	public Level014Node[] nodes;
	public Transform field;

	public void CheckPuzzle() {
		for (int i = 0; i < nodes.Length; i++) {
			// It stops at the first node that does not match, so success needs every node to
			// match.
			if (nodes[i].element != nodes[i].requiredElement) {
				return;
			}
		}
		AudioManager.Instance.PlaySound("Success");
		field.DOScale(0f, 0.5f).OnComplete(() => {
			GameManager.Instance.GetCurrentLevel().OpenRoom();
		});
	}
}
