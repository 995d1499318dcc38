using UnityEngine; 
using DG.Tweening; 
 
/// <summary> 
/// Уровень 74. Головоломка с кольцами. Игрок вращает кольца, 
/// пока тип каждой позиции не совпадет с требуемым. 
/// </summary> 
public class Level074Controller : MonoBehaviour 
{ 
	// Ссылки на кольца 
	public Circle[] circles; 
 
	// Ротор головоломки вращается, игрок не может ничего выбрать 
	private bool locked; 
 
	// Звук вращения 
	public AudioClip rotateSound; 
	// Звук успешного завершения 
	public AudioClip successSound; 
 
	/// <summary> 
	/// Шаффл 
	/// </summary> 
	private void Start() 
	{ 
		// Fixed shuffle of six instant turns; ring 1 turns three times. Each call shifts every
		// figure one slot forward and wraps the last to the first.
		RotateCircle(0, true); 
		RotateCircle(1, true); 
		RotateCircle(1, true); 
		RotateCircle(2, true); 
		RotateCircle(0, true); 
		RotateCircle(1, true); 
	} 
 
	/// <summary> 
	/// Проверяем, все ли правильно 
	/// </summary> 
	public void CheckPuzzle() 
	{ 
		// Перебираем все позиции во всех кольцах и проверяем, соответствует 
		// ли текущий тип позиции нужному типу позиции 
		for (int i = 0; i < circles.Length; i++) 
		{ 
			for (int j = 0; j < circles[i].positions.Length; j++) 
			{ 
				// One mismatched position anywhere ends the check early; success requires every
				// position in every ring to match.
				if (!circles[i].positions[j].currentType.Equals(circles[i].positions[j].requiredType)) 
				{ 
					return; 
				} 
			} 
		} 
 
		AudioManager.Instance.PlaySound("Success"); 
		AudioManager.Instance.PlaySound("Wind"); 
 
		// Если все совпало, прячем головоломку 
		transform.DOScale(0, 1f).OnComplete(() => 
			{ 
				// The room opens only when the shrink tween completes.
				GameManager.Instance.GetCurrentLevel().OpenRoom(); 
			}).SetEase(Ease.InBack); 
	} 
 
	/// <summary> 
	/// Вращаем кольцо 
	/// </summary> 
	/// <param name="id">Номер кольца</param> 
	public void RotateCircle(int id) 
	{ 
		RotateCircle(id, false); 
		AudioManager.Instance.PlaySound("Flip"); 
	} 
 
	/// <summary>
	/// With fast set the shift is instant and the lock is released at once; without it the lock
	/// holds until the first slot's move finishes, and calls made meanwhile are ignored.
	/// </summary>
	public void RotateCircle(int id, bool fast) 
	{ 
		// Если ротор не занят... 
		if (!locked) 
		{ 
			// Блокируем возможность вращать ротор 
			locked = true; 
 
			// Вращаемое кольцо 
			Circle circle = circles[id]; 
 
			// Сохраняем тип последней позиции и ссылку на ее изображение, так как 
			// их мы затрем 
			Level074Controller.Type temp = circle.positions[circle.positions.Length - 1].currentType; 
			// The last slot's type and figure are saved before the loop overwrites them, then
			// placed in slot 0 to close the ring.
			Transform tempTransform = circle.positions[circle.positions.Length - 1].figure; 
 
			// Передвигаем каждую ячейку (все, кроме первой) на одну позицию вперед 
			for (int i = (circle.positions.Length - 1); i > 0; i--) 
			{ 
				circle.positions[i].currentType = circle.positions[i - 1].currentType; 
				circle.positions[i].figure = circle.positions[i - 1].figure; 
				// Reparenting first makes localPosition zero mean the centre of the new slot,
				// which the move below animates to.
				circle.positions[i].figure.parent = circle.positions[i].transform; 
 
				if (fast) 
				{ 
					circle.positions[i].figure.localPosition = Vector3.zero; 
				} 
				else 
				{ 
					circle.positions[i].figure.DOLocalMove(Vector3.zero, 0.3f); 
				} 
			} 
 
			// Первую заполняем из сохраненной позиции 
			circle.positions[0].currentType = temp; 
			circle.positions[0].figure = tempTransform; 
			circle.positions[0].figure.parent = circle.positions[0].transform; 
 
			if (fast) 
			{ 
				circle.positions[0].figure.localPosition = Vector3.zero; 
				locked = false; // Разблокируем ротор 
			} 
			else 
			{ 
				// Only slot 0's tween releases the lock and runs the check; all moves share the
				// 0.3 s duration, so they finish together.
				circle.positions[0].figure.DOLocalMove(Vector3.zero, 0.3f).OnComplete(() => 
					{ 
						// Проверяем, все ли правильно 
						CheckPuzzle(); 
 
						// Разблокируем ротор 
						locked = false; 
					}); 
			} 
 
			// После хода игрока переключаем кадр подсказки 
			if (!fast) 
			{ 
				// The hint frame advances only on player turns, never during the shuffle.
				HelpManager.Instance.SwitchToNextFrame(0.5f); 
			} 
		} 
	} 
 
	/// <summary> 
	/// Кольцо состоит из набора позиций, которые можно вращать по кругу 
	/// </summary> 
	[System.Serializable] 
	public struct Circle 
	{ 
		public Level074Position[] positions; 
	} 
 
	/// <summary> 
	/// Типы ячеек 
	/// </summary> 
	public enum Type 
	{ 
		RED, 
		GREEN 
	} 
}
