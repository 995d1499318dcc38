using System.Collections; 
using System.Collections.Generic; 
using UnityEngine; 
using DG.Tweening; 
 
/// <summary> 
/// Уровень 75. Кнопка с прыгающими цифрами.
/// </summary> 
public class Level075Controller : MonoBehaviour 
{ 
	public Circle[] circles; // Кольца 
	public SpriteRenderer shadow; // Тень кнопки 
 
	private bool _blocked; // Считывание входных данных заблокировано 
 
	/// <summary> 
	/// Перемешиваем кольца 
	/// </summary> 
	private void Start() 
	{ 
		Shuffle(); 
	} 
 
	// Заблокированны ли действия игрока? 
	public bool Blocked() 
	{ 
		return _blocked; 
	} 
 
	/// <summary> 
	/// Перемешиваем кольца заданной последовательностью вращений 
	/// </summary> 
	private void Shuffle() 
	{ 
		// Fixed shuffle of seven instant turns; ring 0 is turned twice.
		RotateCircle(1, true); 
		RotateCircle(0, true); 
		RotateCircle(5, true); 
		RotateCircle(2, true); 
		RotateCircle(8, true); 
		RotateCircle(6, true); 
		RotateCircle(0, true); 
	} 
 
	/// <summary> 
	/// Вращаем кольцо 
	/// </summary> 
	/// <param name="id">Номер кольца</param> 
	/// <param name="fast">Без анимации</param> 
	public void RotateCircle(int id, bool fast) 
	{ 
		// Блокируем ротор 
		_blocked = true; 
 
		// Вращаемое кольцо 
		Circle circle = circles[id]; 
 
		// Без анимации? 
		if (fast) 
		{ 
			// Сохраняем цифру последней ячейки, так как она затрется 
			Transform tempDigit = circle.cells[circle.cells.Length - 1].digit; 
			// The last cell's digit is saved before the forward shift overwrites it, then placed
			// in cell 0.
			int tempValue = circle.cells[circle.cells.Length - 1].digitValue; 
 
			// Смещаем значение всех ячеек на 1 вперед 
			for (int i = (circle.cells.Length - 1); i > 0; i--) 
			{ 
				circle.cells[i].digit = circle.cells[i - 1].digit; 
				circle.cells[i].digitValue = circle.cells[i - 1].digitValue; 
				circle.cells[i].digit.SetParent(circle.cells[i].transform); 
			} 
 
			// Заполняем первую ячейку старым значением 
			circle.cells[0].digit = tempDigit; 
			circle.cells[0].digitValue = tempValue; 
			circle.cells[0].digit.SetParent(circle.cells[0].transform); 
 
			// Возвращем каждую цифру на исходную позицию, относительно родителя 
			for (int i = 0; i < circle.cells.Length; i++) 
			{ 
				circle.cells[i].digit.localPosition = Vector3.zero; 
			} 
 
			_blocked = false; 
		} 
		else 
		{ 
			// Сохраняем цифру первой ячейки, так как она затрется 
			Transform tempDigit = circle.cells[0].digit; 
			// For the backward shift the first cell is saved instead and placed in the last cell.
			int tempValue = circle.cells[0].digitValue; 
 
			// Смещаем значение всех ячеек на 1 назад 
			for (int i = 0; i < (circle.cells.Length - 1); i++) 
			{ 
				circle.cells[i].digit = circle.cells[i + 1].digit; 
				circle.cells[i].digitValue = circle.cells[i + 1].digitValue; 
				circle.cells[i].digit.SetParent(circle.cells[i].transform); 
			} 
 
			// Заполняем последнюю ячейку старым значением 
			circle.cells[circle.cells.Length - 1].digit = tempDigit; 
			circle.cells[circle.cells.Length - 1].digitValue = tempValue; 
			circle.cells[circle.cells.Length - 1].digit.SetParent(circle.cells[circle.cells.Length - 1].transform); 
 
			// Возвращем каждую цифру на исходную позицию, относительно родителя 
			for (int i = 0; i < circle.cells.Length; i++) 
			{ 
				circle.cells[i].digit.DOLocalMove(Vector3.zero, 0.3f); 
			} 
 
			// После анимации запустим проверку 
			StartCoroutine(Check()); 
		} 
	} 
 
	/// <summary> 
	/// Проверка решения 
	/// </summary> 
	private IEnumerator Check() 
	{ 
		// Waits 0.4 s so the 0.3 s digit moves finish before values are checked.
		yield return new WaitForSeconds(0.4f); 
 
		bool completed = true; 
		for (int i = 0; i < circles.Length; i++) 
		{ 
			for (int j = 0; j < circles[i].cells.Length; j++) 
			{ 
				if (!circles[i].cells[j].Valid()) 
				{ 
					completed = false; 
					// The break leaves only the inner loop; the outer loop keeps going, but the
					// result is already false.
					break; 
				} 
			} 
		} 
 
		if (completed) 
		{ 
			shadow.DOFade(0f, 1.5f).OnComplete(() => 
				{ 
					shadow.gameObject.SetActive(false); 
				}); 
			AudioManager.Instance.PlaySound("Success"); 
			AudioManager.Instance.PlaySound("Wind"); 
			// On success the board stays blocked for good while it slides up and away.
			transform.DOLocalMoveY(10, 1.5f).SetEase(Ease.InBack, 0.6f).OnComplete(() => 
			{ 
				GameManager.Instance.GetCurrentLevel().OpenRoom(); 
			}); 
		} 
		else 
		{ 
			// Input is unblocked only after a failed check.
			_blocked = false; 
		} 
	} 
 
	/// <summary> 
	/// Кольцо состоит из позиций 
	/// </summary> 
	[System.Serializable] 
	public class Circle 
	{ 
		public Level075Cell[] cells; 
	} 
}
