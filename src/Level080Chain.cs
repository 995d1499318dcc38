/*
 * Acts as a pressable chain: pressing shows activeGameObject, releasing hides it, and a full click
 * makes the controller judge the colors entered so far and advances the help frame.
 */
using Extra.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level080Chain : CacheBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
	public Level080Controller controller;
	public GameObject activeGameObject;

	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		controller.ApplyInput();
		HelpManager.Instance.SwitchToNextFrame();
	}

	void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
	{
		activeGameObject.SetActive(true);
	}

	void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
	{
		activeGameObject.SetActive(false);
	}
}
