using UnityEngine; 
using UnityEngine.SceneManagement; 
using UnityEngine.UI; 
using DG.Tweening; 
 
/// <summary> 
/// Мини-игра на квадратном табло с клетками. 
/// </summary> 
public class Level073Minigame : MonoBehaviour 
{ 
	public Sprite activeSprite; 
	public Sprite disabledSprite; 
 
	public Level073Cell[] cells; 
 
	private bool _locked; 
 
	/// <summary> 
	/// Функция проверяет правильность ответа в мини-игре. 
	/// </summary> 
	/// <returns><c>true</c>, если все выбрано верно, <c>false</c> иначе.</returns> 
	public bool Check() 
	{ 
		for (int i = 0; i < cells.Length; i++) 
		{ 
			if (!cells[i].Valid()) 
			{ 
				return false; 
			} 
		} 
 
		// Cells are turned off only after every cell has passed, so a failed check leaves the
		// board untouched.
		for (int i = 0; i < cells.Length; i++) 
		{ 
			cells[i].TurnOff(); 
		} 
 
		Hide(); 
 
		return true; 
	} 
 
	/// <summary> 
	/// Плавное появление. 
	/// </summary> 
	public void Show() 
	{ 
		gameObject.SetActive(true); 
		// Starts from zero scale so the OutBack tween grows the board from nothing and overshoots
		// slightly before settling at 1.
		transform.localScale = Vector3.zero; 
		transform.DOScale(1, 0.5f).SetEase(Ease.OutBack); 
	} 
 
	/// <summary> 
	/// Плавное закрытие. 
	/// </summary> 
	public void Hide() 
	{ 
		AudioManager.Instance.PlaySound("Success"); 
		AudioManager.Instance.PlaySound("Wind"); 
		transform.DOScale(0, 0.5f).SetEase(Ease.InBack).OnComplete(() => 
			{ 
				// The room opens only after the shrink finishes, so it never opens while the board
				// is still visible.
				gameObject.SetActive(false); 
 
				GameManager.Instance.GetCurrentLevel().OpenRoom(); 
			}); 
	} 
 
	public bool Locked() 
	{ 
		return _locked; 
	} 
 
	public void Lock() 
	{ 
		_locked = true; 
	} 
 
	public void Unlock() 
	{ 
		_locked = false; 
	} 
}
