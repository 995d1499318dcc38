using UnityEngine; 
 
/// <summary> 
/// Уровень 75. Кнопка с прыгающими цифрами.
/// </summary> 
public class Level075Cell : MonoBehaviour 
{ 
	public Transform digit; // Цифра, находящаяся в ячейке
	public int digitValue; // Текущее значение цифры 
	public int requiredValue; // Требуемое значение цифры 
 
	public bool Valid() 
	{ 
		// A cell counts as solved only when its current digit equals the required one.
		return requiredValue == digitValue; 
	} 
}
