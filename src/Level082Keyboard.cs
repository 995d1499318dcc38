/*
 * A draggable keyboard that plays a creak on its first drag only. A drag that ends with local y at
 * or below -0.2 disables the component, turns on every frame and advances the help. A drag that
 * ends higher does nothing and can be repeated.
 */
using UnityEngine;

public class Level082Keyboard : DragBehaviour
{
	public GameObject[] frames;

	public bool soundPlayed;

	public override void OnDrag(Transform target)
	{
		if (soundPlayed == false)
		{
			soundPlayed = true;
			AudioManager.Instance.PlaySound("Creak");
		}
	}

	public override void OnDragCompleted(Transform target)
	{
		if (target.localPosition.y <= -0.2f)
		{
			enabled = false;
			AudioManager.Instance.PlaySound("Electricity");
			foreach (GameObject frame in frames)
			{
				frame.SetActive(true);
			} 
			HelpManager.Instance.SwitchToNextFrame();
		}
	}
}
