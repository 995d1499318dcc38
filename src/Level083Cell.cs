/*
 * A tile of a sliding pipe puzzle. openedDirections lists the sides its pipe opens to, and a click
 * asks the controller to slide the tile unless the controller is busy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level083Cell : MonoBehaviour, IPointerClickHandler
{
	public enum Direction
	{
		Left,
		Top,
		Right,
		Bottom,
	}

	public bool Empty;
	public Level083Controller controller;

	public Level083Cell.Direction[] openedDirections; // 0 = left, 1 = top, 2 = right, 3 = bottom

	public void OnPointerClick(PointerEventData eventData)
	{
		if (controller.Busy == false)
		{
			controller.FlipCell(this, false);
			HelpManager.Instance.SwitchToNextFrame(0.3f);
		}
	}

	/// <summary>
	/// Linear search; an empty array means no side is open.
	/// </summary>
	public bool DirectionOpened(Level083Cell.Direction direction)
	{
		for (int i = 0; i < openedDirections.Length; i++)
		{
			if (openedDirections[i] == direction)
			{
				return true;
			}
		}
		return false;
	}

	public static Level083Cell.Direction GetReverseDirection(Level083Cell.Direction direction)
	{
		// The opposite side is found by adding 2 modulo 4: Left (0) becomes Right (2), and Bottom
		// (3) becomes 5, which wraps to Top (1).
		return (Level083Cell.Direction)(int)Mathf.Repeat((int)(direction + 2), 4);
	}
}
