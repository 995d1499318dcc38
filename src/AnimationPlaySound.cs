/*
 * Three parameterless methods each hand one inspector-assigned clip to the shared AudioManager,
 * which drops it while sound effects are muted.
 */
using UnityEngine;

public class AnimationPlaySound : MonoBehaviour {

	public AudioClip sound00; 
	public AudioClip sound01; 
	public AudioClip sound02; 

	public void PlaySound00(){
		AudioManager.Instance.PlaySound (sound00);
	}

	public void PlaySound01(){
		AudioManager.Instance.PlaySound (sound01);
	}
	
	public void PlaySound02(){
		AudioManager.Instance.PlaySound (sound02);
	}
}
