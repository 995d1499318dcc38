/*
 * Solves the ring puzzle once every ring reports index 0. All rings are disabled, and after a 0.5
 * s delay the panel slides to local x -3, playing wind at the start and opening the room on
 * completion. An empty circles array passes at once.
 */
using DG.Tweening;
using UnityEngine;

public class Level082Controller : MonoBehaviour
{
	public Level082Circle[] circles;

	public void Check()
	{
		foreach (Level082Circle circle in circles)
		{
			if (circle.Valid() == false)
			{
				return;
			}
		}

		foreach (Level082Circle circle in circles)
		{
			circle.Disable();
		}
		AudioManager.Instance.PlaySound("Success");
		transform.DOLocalMoveX(-3, 1f).SetEase(Ease.InOutBack).SetDelay(0.5f).OnComplete(() =>
		{
			GameManager.Instance.GetCurrentLevel().OpenRoom();
		}).OnStart(() =>
		{
			AudioManager.Instance.PlaySound("Wind");
		});
	}
}
