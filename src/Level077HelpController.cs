/*
 * Enables the keyboard collider at start only when the help manager reports help as visible.
 */
using UnityEngine; 
 
/// <summary> 
/// Уровень 77. Помощь.
/// </summary> 
public class Level077HelpController : MonoBehaviour 
{ 
	public Collider2D keyboardCollider; 
 
	private void Start() 
	{ 
		if (HelpManager.Instance.HelpVisible()) 
		{ 
			keyboardCollider.enabled = true; 
		} 
	} 
}
