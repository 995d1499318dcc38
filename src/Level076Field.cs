using UnityEngine; 
using UnityEngine.EventSystems; 
using DG.Tweening; 
 
/// <summary> 
/// Уровень 76. Поле.
/// </summary> 
public class Level076Field : MonoBehaviour, IPointerDownHandler, IDragHandler 
{ 
	// Размер поля в дискретных ячейках 
	public static readonly int ROWS = 7; 
	/// <summary>
	/// cells must hold ROWS*COLUMNS entries in row-major order for GetCell's index to match.
	/// </summary>
	public static readonly int COLUMNS = 5; 
	// Размер ячейки в мировых координатах 
	public static readonly float CELL_SIZE = 0.57f; 
 
	// Клетки поля 
	public Level076Cell[] cells; 
 
	// Блок с красной клеткой 
	public Level076Cell cellBlockRed; 
	// Блок с зеленой клеткой 
	public Level076Cell cellBlockGreen; 
 
	// Начальная точка свайпа 
	private Vector2 _tapPosition; 
	// Флаг, указывающий на то, что входные данные все еще считываются 
	private bool _readingInput; 
 
	/// <summary> 
	/// Устанавливаем номера клеток 
	/// </summary> 
	private void Start() 
	{ 
		// Ids are assigned from array order, so inspector order defines the grid.
		for (int i = 0; i < cells.Length; i++) 
		{ 
			cells[i].id = i; 
		} 
	} 
 
	/// <summary> 
	/// Перемещает блоки в направлении. Существует 4 направления: 
	/// - Вверх - к строкам старше нулевой 
	/// - Вниз - к нулевой строке 
	/// - Влево - к нулевому столбцу 
	/// - Вправо - к столбцам старше нулевого 
	/// </summary> 
	/// <param name="direction">Направление перемещения</param> 
	public void MoveBlocks(Direction direction) 
	{ 
		// В зависимости от направления выбираем, какой блок перемещать первым 
		switch (direction) 
		{ 
			// The block nearer the target edge moves first; otherwise it would still be in the way
			// when the other block tries to step into its cell.
			case Direction.Left: 
				if (cellBlockRed.Column() < cellBlockGreen.Column()) 
				{ 
					cellBlockRed = MoveSingleBlock(cellBlockRed, direction); 
					cellBlockGreen = MoveSingleBlock(cellBlockGreen, direction); 
				} 
				else 
				{ 
					cellBlockGreen = MoveSingleBlock(cellBlockGreen, direction); 
					cellBlockRed = MoveSingleBlock(cellBlockRed, direction); 
				} 
 
				break; 
 
			case Direction.Right: 
				if (cellBlockRed.Column() < cellBlockGreen.Column()) 
				{ 
					cellBlockGreen = MoveSingleBlock(cellBlockGreen, direction); 
					cellBlockRed = MoveSingleBlock(cellBlockRed, direction); 
				} 
				else 
				{ 
					cellBlockRed = MoveSingleBlock(cellBlockRed, direction); 
					cellBlockGreen = MoveSingleBlock(cellBlockGreen, direction); 
				} 
 
				break; 
 
			case Direction.Top: 
				if (cellBlockRed.Row() < cellBlockGreen.Row()) 
				{ 
					cellBlockGreen = MoveSingleBlock(cellBlockGreen, direction); 
					cellBlockRed = MoveSingleBlock(cellBlockRed, direction); 
				} 
				else 
				{ 
					cellBlockRed = MoveSingleBlock(cellBlockRed, direction); 
					cellBlockGreen = MoveSingleBlock(cellBlockGreen, direction); 
				} 
 
				break; 
 
			case Direction.Bottom: 
				if (cellBlockRed.Row() < cellBlockGreen.Row()) 
				{ 
					cellBlockRed = MoveSingleBlock(cellBlockRed, direction); 
					cellBlockGreen = MoveSingleBlock(cellBlockGreen, direction); 
				} 
				else 
				{ 
					cellBlockGreen = MoveSingleBlock(cellBlockGreen, direction); 
					cellBlockRed = MoveSingleBlock(cellBlockRed, direction); 
				} 
 
				break; 
		} 
 
		// Disabling the component here and re-enabling it when the tween completes is the lock for
		// this puzzle.
		enabled = false; 
		// Блокируем поле, совершаем смещение блоков и проверку результата 
		cellBlockRed.block.DOLocalMove(Vector3.back, 0.25f); 
		// Only the green block's tween re-enables the field and checks; both use the same 0.25 s
		// duration.
		cellBlockGreen.block.DOLocalMove(Vector3.back, 0.25f).OnComplete(() => 
			{ 
				// Разблокируем поле и проверяем результат 
				enabled = true; 
 
				Check(); 
			}); 
 
		AudioManager.Instance.PlaySound("WindShort"); 
		HelpManager.Instance.SwitchToNextFrame(1); 
	} 
 
	/// <summary> 
	/// Проверяем, помещены ли блоки в правильные клетки 
	/// </summary> 
	public void Check() 
	{ 
		// Both blocks must sit on holes of their own colour at once.
		if (cellBlockGreen.type != Level076Cell.Type.HoleGreen || 
			cellBlockRed.type != Level076Cell.Type.HoleRed) 
		{ 
			return; 
		} 
 
		enabled = false; 
		AudioManager.Instance.PlaySound("Success"); 
		AudioManager.Instance.PlaySound("Wind"); 
		transform.DOLocalMoveY(10, 1f).SetEase(Ease.InBack).OnComplete(() => 
			{ 
				gameObject.SetActive(false); 
 
				GameManager.Instance.GetCurrentLevel().OpenRoom(); 
			}); 
	} 
 
	/// <summary> 
	/// Перемещение одной ячейки в указанном направлении 
	/// </summary> 
	/// <param name="cellBlock">Перемещаемая ячейка.</param> 
	/// <param name="direction">Направление перемещения.</param> 
	private Level076Cell MoveSingleBlock(Level076Cell cellBlock, Direction direction) 
	{ 
		// Текущая строка и столбец 
		int row = cellBlock.id / COLUMNS; 
		int column = cellBlock.id - row * COLUMNS; 
 
		// Проверяемая ячейка 
		Level076Cell temp = cellBlock; 
 
		switch (direction) 
		{ 
			case Direction.Left: 
				column--; 
				break; 
 
			case Direction.Right: 
				column++; 
				break; 
 
			case Direction.Top: 
				row++; 
				break; 
 
			case Direction.Bottom: 
				row--; 
				break; 
		} 
 
		// Получаем ячейку по текущему столбцу и строке 
		Level076Cell check = GetCell(row, column); 
 
		// Если такой ячейки не существует, то перемещения нет 
		if (check == null || !check.IsReadyForBlock()) 
		{ 
			// A block moves at most one cell per swipe and stays put when the next cell is
			// off-grid, a wall or occupied.
			return cellBlock; 
		} 
 
		// Иначе, новая ячейка - это проверяемая ячейка 
		temp = check; 
 
		// Если текущая ячейка равна старой, перемещения нет 
		if (!temp.Equals(cellBlock)) 
		{ 
			temp.block = cellBlock.block; 
			temp.block.SetParent(temp.transform); 
 
			temp.blockHoleType = cellBlock.blockHoleType; 
 
			cellBlock.block = null; 
			// The old cell is cleared so IsReadyForBlock accepts it again.
			cellBlock.blockHoleType = Level076Cell.Type.Normal; 
 
			cellBlock = temp; 
		} 
 
		// Вернем итоговую ячейку (возможно это старая ячейка) 
		return cellBlock; 
	} 
 
	/// <summary> 
	/// Получаем ячейку по указанной строке и столбцу 
	/// </summary> 
	/// <returns>Ячейка с запрошенной позицией или null, если позиция не существует.</returns> 
	/// <param name="row">Требуемая строка.</param> 
	/// <param name="column">Требуемы столбец.</param> 
	private Level076Cell GetCell(int row, int column) 
	{ 
		// Out-of-range coordinates return null instead of wrapping into a neighbouring row.
		return row >= 0 && row < ROWS && column >= 0 && column < COLUMNS ? cells[row * COLUMNS + column] : null; 
	} 
 
	/// <summary> 
	/// Отрисовка рамок ячеек, должны совпадать со спрайтами в игре 
	/// </summary> 
	private void OnDrawGizmos() 
	{ 
		for (int i = 0; i < ROWS; i++) 
		{ 
			for (int j = 0; j < COLUMNS; j++) 
			{ 
				// These offsets and CELL_SIZE must be changed together with the sprites.
				Gizmos.DrawWireCube(transform.position + new Vector3(j * CELL_SIZE, i * CELL_SIZE, 0) + new Vector3(-1.16f, -1.6f, 0), Vector3.one * CELL_SIZE); 
			} 
		} 
	} 
 
	/// <summary> 
	/// C# Event Handler for OnPointerDown Event 
	/// </summary> 
	void IPointerDownHandler.OnPointerDown (PointerEventData eventData) 
	{ 
		_tapPosition = eventData.position; 
		// Marks the start of one swipe; it fires at most one move until the next press.
		_readingInput = true; 
	} 
 
	/// <summary> 
	/// C# Event Handler for OnDrag Event 
	/// </summary> 
	void IDragHandler.OnDrag (PointerEventData eventData) 
	{ 
		// Если мы читаем входные данные и уже сдвинули палец на достаточное расстояние 
		if (_readingInput && Vector2.Distance(_tapPosition, eventData.position) > 50) 
		{ 
			// То пытаемся определить направление смещения 
			Vector2 delta = eventData.position - _tapPosition; 
 
			// Определяем угол смещения 
			float angle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg + 180; 
 
			// Angle is shifted by 180 into 0..360 and measures the reversed vector: 0 means a
			// swipe right-to-left, 90 a downward swipe. Angles outside 45..315 keep Left.
			Direction direction = Direction.Left; 
 
			if (angle > 45 && angle <= 135) 
			{ 
				direction = Direction.Bottom; 
			} 
			else if (angle > 135 && angle <= 225) 
			{ 
				direction = Direction.Right; 
			} 
			else if (angle > 225 && angle <= 315) 
			{ 
				direction = Direction.Top; 
			} 
 
			// Cleared before moving so further drag events in the same touch are ignored.
			_readingInput = false; 
 
			// Перемещаем блоки в соответствии с определенным направлением 
			MoveBlocks(direction); 
		} 
	} 
 
	public enum Direction 
	{ 
		Left, 
		Right, 
		Top, 
		Bottom 
	} 
}
