using UnityEngine; 
 
/// <summary> 
/// Уровень 74. Позиция на кольце. 
/// </summary> 
public class Level074Position : MonoBehaviour 
{ 
	// Текущий тип помещенного в слот объекта 
	public Level074Controller.Type currentType; 
	// Требуемый тип объекта 
	public Level074Controller.Type requiredType; 
 
	/// <summary>
	/// Reassigned by the controller as figures shift between positions.
	/// </summary>
	public Transform figure; 
}
