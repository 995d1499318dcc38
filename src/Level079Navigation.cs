/*
 * Shows an arrow for each link of the given cell that leads to an unactivated cell, and counts the
 * arrows shown so that Blocked can report a dead end.
 */
using System;
using UnityEngine;

public class Level079Navigation : MonoBehaviour
{
	[Serializable]
	public class Arrow
	{
		public Level079Cell.Direction direction;
		public GameObject arrow;
	}

	public Arrow[] arrows;

	private int _arrowsActivated;

	public void UpdateArrows(Level079Cell cell)
	{
		for (int i = 0; i < arrows.Length; i++)
		{
			arrows[i].arrow.SetActive(false);
		}
		// The count starts from zero on every update. A link direction that matches several arrow
		// entries adds one for each of them.
		_arrowsActivated = 0;
		for (int i = 0; i < cell.links.Length; i++)
		{
			if (cell.links[i].cell.Activated() == false)
			{
				for (int j = 0; j < arrows.Length; j++)
				{
					if (arrows[j].direction == cell.links[i].direction)
					{
						arrows[j].arrow.SetActive(true);
						_arrowsActivated++;
					}
				}
			}
		}
	}

	public bool Blocked()
	{
		return _arrowsActivated == 0;
	}
}
