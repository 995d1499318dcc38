using UnityEngine; 
 
using DG.Tweening; 
 
using UnityEngine.EventSystems; 
 
/// <summary> 
/// Уровень 78. Арт-комната. 
/// Игроку нужно нажимать на произведения искусства
/// в правильном порядке. 
/// </summary> 
public class Level078Controller : MonoBehaviour 
{ 
	// Необходимые для разгадки произведения 
	public Level078Picture[] password; 
	// Трансформ уровня 
	public Transform levelTransform; 
 
	// ID произведения в последовательности 
	private int _currentPictureID; 
 
	/// <summary> 
	/// Ввод новой картины 
	/// </summary> 
	/// <param name="picture">Картина.</param> 
	public void EnterPicture(Level078Picture picture) 
	{ 
		// Once the whole sequence is entered, further clicks do nothing.
		if (_currentPictureID < password.Length) 
		{ 
			enabled = false; 
			AudioManager.Instance.PlaySound("Pip"); 
 
			// Если мы выбрали верное произведение искусства... 
			if (password[_currentPictureID].Equals(picture)) 
			{ 
				// Input resumes only after the punch animation.
				password[_currentPictureID].transform.DOPunchPosition(Vector3.down * 0.1f, 0.4f).OnComplete(() => 
					{ 
						enabled = true; 
					}); 
				_currentPictureID++; 
 
				// После каждой успешного шага проверяем, не разгадал ли игрок комбинацию 
				if (_currentPictureID >= password.Length) 
				{ 
					// The room opens at once, without waiting for the punch tween.
					AudioManager.Instance.PlaySound("Success"); 
					GameManager.Instance.GetCurrentLevel().OpenRoom(); 
				} 
			} 
			// Если выбрали не то, тряханем игровое поле 
			else 
			{ 
				AudioManager.Instance.PlaySound("Error"); 
				// A wrong picture resets progress, so the full sequence must be re-entered.
				_currentPictureID = 0; 
				levelTransform.DOShakePosition(0.5f, 0.4f).OnComplete(()=>{enabled = true;}); 
			} 
		} 
	} 
}
