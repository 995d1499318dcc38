using UnityEngine; 
 
/// <summary> 
/// Уровень 76. Клетка поля.
/// </summary> 
public class Level076Cell : MonoBehaviour 
{ 
	// Тип клетки 
	public Type type; 
	// Блок, который занимает клетку. null - клетка ничем не занята 
	public Transform block; 
	// Тип дырки, под которую подогнан блок в этой клетке
	public Type blockHoleType; 
	// Номер клетки в одномерном массиве
	public int id; 
 
	/// <summary> 
	/// Готовность клетки для помещения блока 
	/// </summary> 
	/// <returns><c>true</c> если готова, <c>false</c> иначе.</returns> 
	public bool IsReadyForBlock() 
	{ 
		// Walls and occupied cells refuse a block; hole cells accept one.
		if (type == Type.Wall || block != null) 
		{ 
			return false; 
		} 
 
		return true; 
	} 
 
	/// <summary> 
	/// Текущая строка с позиции id
	/// </summary> 
	public int Row() 
	{ 
		// Row-major index: with 5 columns, id 12 gives row 2, column 2.
		return id / Level076Field.COLUMNS; 
	} 
 
	/// <summary> 
	/// Текущий столбец с позиции id
	/// </summary> 
	public int Column() 
	{ 
		return id - Row() * Level076Field.COLUMNS; 
	} 
 
	/// <summary> 
	/// Типы клеток 
	/// </summary> 
	public enum Type 
	{ 
		Normal, 
		Wall, 
		HoleRed, 
		HoleGreen 
	} 
}
