/*
 * Runs a path puzzle: the player picks a start cell, then steers in one direction at a time
 * through linked cells, activating each cell passed. ActivateCell sets the start.
 * ActivateDirection keeps stepping through unactivated neighbours. UpdateNavigation moves the
 * arrow widget onto the current cell. When no arrow is left, Check either resets every cell and
 * shakes the panel, or, if all cells are activated, slides the panel away and opens the room. The
 * component's enabled flag is switched off while an animation runs and is switched back on in
 * tween or activation callbacks.
 */
using Extra.Behaviours;
using DG.Tweening;
using UnityEngine;

public class Level079Controller : CacheBehaviour
{
	public Level079Navigation navigation;
	public Transform navigationTransform;
	public Transform cellsHandlerTransform;
	public Level079Cell[] cells;
	public Collider2D _collider2d;

	private Level079Cell _activeCell;

	public override void Start()
	{
        base.Start();

		// The array is rebuilt from the children of cellsHandlerTransform in child order, which
		// replaces any array set in the inspector; each child needs a Level079Cell.
		cells = new Level079Cell[cellsHandlerTransform.childCount];
		for (int i = 0; i < cellsHandlerTransform.childCount; i++)
		{
			cells[i] = cellsHandlerTransform.GetChild(i).GetComponent<Level079Cell>();
		}
	}

	public void Show()
	{
		_collider2d.enabled = false;
		gameObject.SetActive(true);
		_transform.DOLocalMoveX(0f, 2f).SetEase(Ease.OutBack);
	}

	private void Check()
	{
		for (int i = 0; i < cells.Length; i++)
		{
			// A single unactivated cell means the path failed, so the whole board is cleared,
			// including _activeCell, and the next tap can choose a new start.
			if (cells[i].Activated() == false)
			{
				_activeCell = null;
				navigationTransform.gameObject.SetActive(false);
				for (int j = 0; j < cells.Length; j++)
				{
					cells[j].Deactivate();
				}
				enabled = false;
				// enabled comes back only when the 0.5 s shake completes.
				_transform.DOShakePosition(0.5f, 0.3f, 15, 90f, false).OnComplete(() => enabled = true);
				AudioManager.Instance.PlaySound("Error");
				return;
			}
		}
		enabled = false;
		AudioManager.Instance.PlaySound("Success");
		AudioManager.Instance.PlaySound("Wind");
		// On success enabled stays off; the panel slides to local x 10 over 2 s, and only then
		// hides itself and opens the room.
		_transform.DOLocalMoveX(10f, 2f).SetEase(Ease.InBack).OnComplete(() =>
		{
			gameObject.SetActive(false);
			GameManager.Instance.GetCurrentLevel().OpenRoom();
		});
	}

	private void UpdateNavigation()
	{
		navigationTransform.gameObject.SetActive(true);
		// Reparenting at local zero places the arrows on the current cell.
		navigationTransform.SetParent(_activeCell.transform);
		navigationTransform.localPosition = Vector3.zero;
		navigation.UpdateArrows(_activeCell);

		// Blocked means no arrow is shown, because every linked neighbour is already activated;
		// this dead end is when the board is judged.
		if (navigation.Blocked() == true)
		{
			Check();
		}

		HelpManager.Instance.SwitchToNextFrame(0.3f);
	}

	public void ActivateCell(Level079Cell targetCell)
	{
		// Only the first tap picks a start; later taps are ignored until Check clears _activeCell.
		if (_activeCell == null)
		{
			AudioManager.Instance.PlaySound("Pip");
			enabled = false;
			_activeCell = targetCell;
			_activeCell.Activate(() => enabled = true);
			UpdateNavigation();
		}
	}

	public void ActivateDirection(Level079Cell.Direction direction)
	{
		navigationTransform.gameObject.SetActive(false);
		enabled = false;

		if (_activeCell != null)
		{
			Level079Cell linkedCell = _activeCell.GetLinkedCell(direction);
			// Each successful step activates the neighbour and, in its activation callback, steps
			// again in the same direction. The path therefore slides until it reaches a missing
			// link or an activated cell. Then enabled is restored and the arrows are refreshed.
			if (linkedCell != null && linkedCell.Activated() == false)
			{
				linkedCell.Activate(() =>
				{
					_activeCell = linkedCell;
					ActivateDirection(direction);
                });
			}
			else
			{
				enabled = true;
				UpdateNavigation();
			}
		}
		else
		{
			enabled = true;
		}
	}

	public void ActivateLeft()
	{
		AudioManager.Instance.PlaySound("Flip");
		ActivateDirection(Level079Cell.Direction.Left);
	}

	public void ActivateRight()
	{
		AudioManager.Instance.PlaySound("Flip");
		ActivateDirection(Level079Cell.Direction.Right);
	}

	public void ActivateTop()
	{
		AudioManager.Instance.PlaySound("Flip");
		ActivateDirection(Level079Cell.Direction.Top);
	}

	public void ActivateBottom()
	{
		AudioManager.Instance.PlaySound("Flip");
		ActivateDirection(Level079Cell.Direction.Bottom);
	}
}
