using UnityEngine; 
using Extra.Behaviours; 
using System.Collections.Generic; 
 
/// <summary> 
/// Уровень 77. Группа
/// </summary> 
public class Level077Group : ExtraDragBehaviour 
{ 
	public List<Level077Part> parts; // Части в группе 
	public Level077Controller controller; // Ссылка на контроллер уровня 
 
	/// <summary> 
	/// При взятии, перемещаем на передний план 
	/// </summary> 
	public override void OnPointerDownEvent () 
	{ 
		// Each grab moves z 0.01 closer, so the last-grabbed group draws on top.
		controller.z -= 0.01f; 
		_transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, controller.z); 
 
		AudioManager.Instance.PlaySound("Button"); 
	} 
 
	/// <summary> 
	/// Выравнивает все элементы группы, в соответствии с сохраненными дельтами 
	/// </summary> 
	public void Arrange() 
	{ 
		for (int i = 1; i < parts.Count; i++) 
		{ 
			// Part 0 is the group's anchor; the others sit at their stored offset minus the
			// anchor's offset, relative to the group.
			parts[i].transform.localPosition = controller.partsDelta[parts[i].id] - controller.partsDelta[parts[0].id]; 
		} 
	} 
 
	/// <summary> 
	/// При отпускании, ищем части, к которым можно прицепиться 
	/// </summary> 
	public override void OnPointerUpEvent() 
	{ 
		for (int i = 0; i < parts.Count; i++) 
		{ 
			// Every part tests its links on release, so one drop can cause several merges.
			parts[i].FindLinks(); 
		} 
 
		AudioManager.Instance.PlaySound("Button"); 
	} 
}
