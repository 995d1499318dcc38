using UnityEngine; 
using Extra.Behaviours; 
 
/// <summary> 
/// Уровень 77. Часть 
/// </summary> 
public class Level077Part : CacheBehaviour 
{ 
	// Ссылки на прицепленные части 
	public Link[] links; 
	// Уникальный ID части - позиция в массиве всех частей 
	public int id; 
 
	// Группа, в которой находится объект 
	public Level077Group group; 
 
	/// <summary> 
	/// Поиск прицепленных элементов 
	/// </summary> 
	public void FindLinks() 
	{ 
		// Перебираем все подключенные элементы 
		for (int i = 0; i < links.Length; i++) 
		{ 
			Link link = links[i]; 
 
			// Если у элемента другая группа 
			if (!link.part.group.Equals(group)) 
			{ 
				// Получаем позицию элемента, относительно даннного элемента 
				ExtraDragBehaviour.Position position = GetPosition(_transform.position, link.part._transform.position); 
 
				// Если позиции совпадают, и расстояние между элементами <= 2f... 
				if (position == link.position && Vector2.Distance(_transform.position, link.part._transform.position) <= 2f) 
				{ 
					// Объединяем группы 
					group.controller.MergeGroups(link.part.group, group); 
				} 
			} 
		} 
	} 
 
	/// <summary> 
	/// Устанавливает группу элемента 
	/// </summary> 
	/// <param name="targetGroup">Новая группа.</param> 
	public void SetGroup(Level077Group targetGroup) 
	{ 
		group = targetGroup; 
		// Reparenting under the group makes the part move with the group's drag.
		_transform.SetParent(group.transform); 
	} 
 
	/// <summary> 
	/// Определяет позицию элемента, относительно другого элемента 
	/// </summary> 
	/// <returns>Позиция элемента, относительно другого элемента.</returns> 
	/// <param name="elementPosition">Позиция первого элемента.</param> 
	/// <param name="linkPosition">Позиция второго элемента.</param> 
	public ExtraDragBehaviour.Position GetPosition(Vector2 elementPosition, Vector2 linkPosition) 
	{ 
		Vector2 delta = linkPosition - elementPosition; 
		// Angle is shifted into 0..360 and reversed: 90 means the link is below, 180 means it is
		// to the right. Each side gets a ±15° window; anything else is Middle.
		float angle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg + 180; 
 
		if (angle >= 75 && angle <= 105) 
		{ 
			return ExtraDragBehaviour.Position.Top; 
		} 
 
		if (angle >= 165 && angle <= 195) 
		{ 
			return ExtraDragBehaviour.Position.Left; 
		} 
 
		if (angle >= 255 && angle <= 285) 
		{ 
			return ExtraDragBehaviour.Position.Bottom; 
		} 
 
		if ((angle >= 0 && angle <= 15) || (angle >= 345 && angle <= 360)) 
		{ 
			return ExtraDragBehaviour.Position.Right; 
		} 
 
		return ExtraDragBehaviour.Position.Middle; 
	} 
 
	/// <summary> 
	/// Ссылка на прицепленную часть 
	/// </summary> 
	[System.Serializable] 
	public class Link 
	{ 
		// Позиция части, относительно текущей 
		public ExtraDragBehaviour.Position position; 
		// Прицепленная часть 
		public Level077Part part; 
	} 
}
