/*
 * Pressing the button adds its color to the controller's current mix and shows the pressed image;
 * releasing commits the mix with EnterColor. If two buttons are held, the second press mixes
 * before either release. The first release commits the mix, and the second release finds None and
 * adds nothing.
 */
using Extra.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level080StoneButton : CacheBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public GameObject downObject;
	public Level080Controller.PuzzleColor color;
	public Level080Controller controller;

	public void OnPointerDown(PointerEventData eventData)
	{
		// The sound plays only for the first color of a mix.
		if (controller.GetPerformedColor() == Level080Controller.PuzzleColor.None)
		{
			AudioManager.Instance.PlaySound("Button");
		}
		downObject.SetActive(true);
		controller.PerformColor(color);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		downObject.SetActive(false);
		controller.EnterColor();
		HelpManager.Instance.SwitchToNextFrame();
	}
}
