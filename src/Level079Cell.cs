using UnityEngine; 
using Extra.Behaviours; 
using DG.Tweening; 
using UnityEngine.EventSystems; 
 
/// <summary> 
/// Уровень 79. Клетка поля.
/// </summary> 
public class Level079Cell : CacheBehaviour, IPointerClickHandler 
{ 
	/// <summary> 
	/// Найдем ссылку на клетку в указанном направлении. 
	/// </summary> 
	/// <returns>Ссылка на клетку.</returns> 
	/// <param name="direction">Направление.</param> 
	public Level079Cell GetLinkedCell(Direction direction) 
	{ 
		// Returns the first link for the direction, or null if none.
		for (int i = 0; i < links.Length; i++) 
		{ 
			if (links[i].direction == direction) 
			{ 
				return links[i].cell; 
			} 
		} 
 
		return null; 
	} 
 
	/// <summary> 
	/// Проверяет, активирована ли клетка. 
	/// </summary> 
	/// <returns><c>true</c> если активирована, <c>false</c> иначе.</returns> 
	public bool Activated() 
	{ 
		return _activated; 
	} 
 
	/// <summary> 
	/// Активируем клетку, чтобы индицировать, что она входит в цепочку правильных клеток. 
	/// </summary> 
	public void Activate(System.Action callback = null) 
	{ 
		// The cell counts as activated only after the fade-in completes, and the callback runs
		// then.
		_spriteRenderer.DOFade(1, 0.05f).OnComplete( 
			() => 
			{ 
				_activated = true; 
				if (callback != null) 
				{ 
					callback(); 
				} 
			} 
		); 
	} 
 
	/// <summary> 
	/// Деактивируем клетку, так как она больше не входит в цепочку правильных клеток. 
	/// </summary> 
	public void Deactivate() 
	{ 
		// Unlike Activate, the flag clears at once, before the fade.
		_activated = false; 
 
		_spriteRenderer.DOFade(0, 0.1f); 
	} 
 
	/// <summary> 
	/// Ссылка на контроллер игрового поля 
	/// </summary> 
	public Level079Controller controller; 
 
	/// <summary> 
	/// Обработка клика мышью. 
	/// </summary> 
	/// <param name="eventData">Данные о событии клика мышью.</param> 
	public void OnPointerClick(PointerEventData eventData) 
	{ 
		if (controller.enabled) 
		{ 
			controller.ActivateCell(this); 
		} 
	} 
 
	/// <summary> 
	/// Направление 
	/// </summary> 
	public enum Direction 
	{ 
		Left, 
		Top, 
		Right, 
		Bottom 
	} 
 
	/// <summary> 
	/// Ссылка на соседнюю клетку 
	/// </summary> 
	[System.Serializable] 
	public class Link 
	{ 
		// Направление 
		public Direction direction; 
		// Ссылка на клетку 
		public Level079Cell cell; 
	} 
 
	// Ссылки на соседние клетки 
	public Link[] links; 
	// Флажок, указывающий на то, что ячейка уже активирована 
	private bool _activated; 
}
