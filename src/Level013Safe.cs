/*
 * Clicking the closed safe hides it, shows its opened version and plays a creak.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level013Safe : MonoBehaviour, IPointerClickHandler {
	public GameObject safeOpened;

	public void OnPointerClick(PointerEventData eventData) {
		gameObject.SetActive(false);
		safeOpened.SetActive(true);
		AudioManager.Instance.PlaySound("Creak");
	}
}
