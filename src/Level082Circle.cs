/*
 * A ring that turns in eight 45° steps. The inspector value of currentIndex sets its starting
 * angle, and the ring is valid at index 0. After each turn finishes, the ring advances the help
 * and turns off its own collider if it is valid while help is showing. It then asks the controller
 * to check all rings, unless a solve has disabled it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level082Circle : MonoBehaviour, IPointerClickHandler
{
	public Level082Controller controller;
	public int currentIndex;
	private bool _active;

	private void Awake()
	{
		_active = true;
		transform.localEulerAngles = new Vector3(0, 0, currentIndex * 45);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Clicks made while the ring is still turning are ignored.
		if (_active == true && DOTween.IsTweening(transform) == false)
		{
			AudioManager.Instance.PlaySound("Flip");
			// Mathf.Repeat wraps the index, so 7 + 1 becomes 0.
			currentIndex = (int)Mathf.Repeat(currentIndex + 1, 8);
			transform.DOLocalRotate(new Vector3(0, 0, currentIndex * 45), 0.3f).SetEase(Ease.InBack).OnComplete(() =>
			{
				//обратная связь без учёта controller.Check()
				if (Valid() == true && HelpManager.Instance.HelpVisible() == true)
				{
					HelpManager.Instance.SwitchToNextFrame();
					GetComponent<Collider2D>().enabled = false;
				}

				// A ring disabled by a solve checks no more.
				if (_active) controller.Check();
			});
		}
	}

	public bool Valid()
	{
		return currentIndex == 0;
	}

	public void Disable()
	{
		_active = false;
	}
}
