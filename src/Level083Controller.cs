/*
 * A 4×4 sliding-tile pipe puzzle stored row-major in cells. A tile's array slot, not its
 * transform, is its grid position, so SwitchCells swaps both. Awake scrambles the grid with
 * instant slides. FlipCell moves a tile into an adjacent empty slot. An animated move calls Check
 * when it ends, which looks for a chain of open sides from the left of slot 8 to the bottom of
 * slot 2. Busy is true during slides and during the Show slide-in.
 */
using DG.Tweening;
using UnityEngine;

public class Level083Controller : MonoBehaviour
{
	public Level083Cell[] cells;
	public bool Busy;
	public Collider2D buttonCollider;

	private void Awake()
	{
		// This fixed sequence replays instant moves without Check. Each call moves only if a
		// neighbour is empty, so the result depends on the starting Empty layout.
		FlipCell(cells[2], true);
		FlipCell(cells[6], true);

		FlipCell(cells[5], true);
		FlipCell(cells[4], true);
		FlipCell(cells[8], true);
		FlipCell(cells[9], true);

		FlipCell(cells[13], true);
		FlipCell(cells[12], true);

		FlipCell(cells[8], true);
		FlipCell(cells[4], true);
		FlipCell(cells[0], true);

		FlipCell(cells[1], true);
		FlipCell(cells[2], true);
		FlipCell(cells[6], true);
	}

	public void Show()
	{
		Busy = true;
		buttonCollider.enabled = false;
		gameObject.SetActive(true);
		AudioManager.Instance.PlaySound("Wind");
		transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack).OnComplete(() => Busy = false);
		HelpManager.Instance.SwitchToNextFrame(1.1f);
	}

	public void FlipCell(Level083Cell targetCell, bool fast)
	{
		for (int i = 0; i < cells.Length; i++)
		{
			Level083Cell cell = cells[i];
			if (targetCell.Equals(cell))
			{
				int line = i / 4;
				int column = i - line * 4;
				// Neighbours are tried in the order right, left, next line, previous line, and the
				// first empty one wins. With no empty neighbour the tile does not move.
				if (column + 1 < 4 && cells[line * 4 + column + 1].Empty == true)
				{
					SwitchCells(i, line * 4 + column + 1, fast);
				}
				else if (column - 1 >= 0 && cells[line * 4 + column - 1].Empty == true)
				{
					SwitchCells(i, line * 4 + column - 1, fast);
				}
				else if (line + 1 < 4 && cells[(line + 1) * 4 + column].Empty == true)
				{
					SwitchCells(i, (line + 1) * 4 + column, fast);
				}
				else if (line - 1 >= 0 && cells[(line - 1) * 4 + column].Empty == true)
				{
					SwitchCells(i, (line - 1) * 4 + column, fast);
				}
				break;
			}
		}
	}

	private void SwitchCells(int cellLeftIndex, int cellRightIndex, bool fast)
	{
		Busy = true;
		Level083Cell cellLeft = cells[cellLeftIndex];
		Level083Cell cellRight = cells[cellRightIndex];

		Vector3 temp = cellLeft.transform.localPosition;
		if (fast == true)
		{
			cellLeft.transform.localPosition = cellRight.transform.localPosition;
			cellRight.transform.localPosition = temp;
			Busy = false;
		}
		else
		{
			AudioManager.Instance.PlaySound("Flip");
			cellLeft.transform.DOLocalMove(cellRight.transform.localPosition, 0.3f, false);
			// The second move lasts 0.31 s, slightly longer than the first, so its callback runs
			// after both tiles have arrived.
			cellRight.transform.DOLocalMove(temp, 0.31f, false).OnComplete(() =>
			{
				Check();
				Busy = false;
			});
		}

		// The array is swapped at once, before the animation ends; Busy stays true until the
		// callback.
		cells[cellLeftIndex] = cellRight;
		cells[cellRightIndex] = cellLeft;
	}

	public void Check()
	{
		if (cells[8].DirectionOpened(Level083Cell.Direction.Left) == true && CheckConnections(cells[8], Level083Cell.Direction.Left, 0))
		{
			AudioManager.Instance.PlaySound("Success");
			for (int i = 0; i < cells.Length; i++)
			{
				cells[i].enabled = false;
			}
			transform.DOLocalMoveX(-5f, 1f).SetEase(Ease.InBack).SetDelay(0.5f).OnComplete(() =>
			{
				gameObject.SetActive(false);

				AudioManager.Instance.PlaySound("OpenDoors");
				GameManager.Instance.GetCurrentLevel().OpenRoom();
			}).OnStart(() =>
			{
				AudioManager.Instance.PlaySound("Wind");
			});
		}
	}

	public bool CheckConnections(Level083Cell cell, Level083Cell.Direction incomeDirection, int iteration)
	{
		// Visited cells are not tracked, so this depth cap of 32 is what ends recursion around
		// loops.
		if (iteration >= 32)
		{
			return false;
		}
		if (GetCellID(cell) == 2 && cell.DirectionOpened(Level083Cell.Direction.Bottom) == true)
		{
			return true;
		}
		for (int i = 0; i < cell.openedDirections.Length; i++)
		{
			Level083Cell.Direction direction = cell.openedDirections[i];
			if (incomeDirection == direction)
			{
				// The side the path came in through is skipped.
				continue;
			}
			Level083Cell targetCell = GetCellByDirection(cell, direction);
			// The neighbour must open back toward this cell; for example, if this tile opens
			// Right, the neighbour must open Left.
			if (targetCell != null && targetCell.DirectionOpened(Level083Cell.GetReverseDirection(direction)) == true)
			{
				bool nextCell = CheckConnections(targetCell, Level083Cell.GetReverseDirection(direction), iteration + 1);
				if (nextCell == true)
				{
					return true;
				}
			}
		}
		return false;
	}

	private Level083Cell GetCellByDirection(Level083Cell cell, Level083Cell.Direction direction)
	{
		int id = GetCellID(cell);
		int line = id / 4;
		int column = id - line * 4;
		switch (direction)
		{
		case Level083Cell.Direction.Left:
			if (column - 1 >= 0)
			{
				return cells[line * 4 + column - 1];
			}
			break;
		case Level083Cell.Direction.Top:
			if (line + 1 < 4)
			{
				return cells[(line + 1) * 4 + column];
			}
			break;
		case Level083Cell.Direction.Right:
			if (column + 1 < 4)
			{
				return cells[line * 4 + column + 1];
			}
			break;
		case Level083Cell.Direction.Bottom:
			if (line - 1 >= 0)
			{
				return cells[(line - 1) * 4 + column];
			}
			break;
		}
		return null;
	}

	/// <summary>
	/// Returns the cell's current slot in the array, or -1 if the cell is not in it.
	/// </summary>
	private int GetCellID(Level083Cell cell)
	{
		for (int i = 0; i < cells.Length; i++)
		{
			if (cells[i].Equals(cell))
			{
				return i;
			}
		}
		return -1;
	}
}
