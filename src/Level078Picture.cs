using UnityEngine; 
using UnityEngine.EventSystems; 
 
/// <summary> 
/// Уровень 78. Арт-комната. Произведение искусства.
/// </summary> 
public class Level078Picture : MonoBehaviour, IPointerClickHandler 
{ 
	// Ссылка на контроллер поля 
	public Level078Controller controller; 
 
	/// <summary> 
	/// При нажатии на картину, передаем управление контроллеру 
	/// </summary> 
	void IPointerClickHandler.OnPointerClick (PointerEventData eventData) 
	{ 
		// The controller disables itself while animating, which drops these clicks.
		if (controller.enabled) 
		{ 
			controller.EnterPicture(this); 
			// The hint advances on every accepted click, right or wrong.
			HelpManager.Instance.SwitchToNextFrame(); 
		} 
	} 
}
