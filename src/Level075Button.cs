/*
 * Turns a press then release on this button into one animated rotation of the controller's ring
 * circleId, shrinking the button while held; input is ignored while the controller reports itself
 * blocked.
 */
using UnityEngine; 
using UnityEngine.EventSystems; 
using DG.Tweening; 
 
/// <summary> 
/// Уровень 75. Кнопка с прыгающими цифрами.
/// </summary> 
public class Level075Button : Extra.Behaviours.CacheBehaviour, IPointerDownHandler, IPointerUpHandler 
{ 
	public Level075Controller controller; 
	public int circleId; 
 
	private bool _pushed; 
 
	public void OnPointerDown(PointerEventData eventData) 
	{ 
		if (!controller.Blocked()) 
		{ 
			DOTween.Kill(_transform); 
			_transform.DOScale(Vector3.one * 0.9f, 0.13f); 
			_pushed = true; 
		} 
	} 
 
	public void OnPointerUp(PointerEventData eventData) 
	{ 
		if (!controller.Blocked() && _pushed) 
		{ 
			DOTween.Kill(_transform); 
			_transform.DOScale(Vector3.one, 0.13f); 
			controller.RotateCircle(circleId, false); 
			AudioManager.Instance.PlaySound("Flip"); 
			HelpManager.Instance.SwitchToNextFrame(0.3f); 
		} 
		// Cleared on every release, so each rotation needs a fresh press that began while the
		// controller was unblocked.
		_pushed = false; 
	} 
}
