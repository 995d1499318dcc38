using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Breaks the door when clicked with the inventory's selected cell holding targetEntity. A later
/// click opens the room.
/// </summary>
public class Level016Door : MonoBehaviour, IPointerClickHandler {
	public Sprite brokenDoor;
	public Entity targetEntity;
	private bool doorBroken;

	public void OnPointerClick(PointerEventData eventData) {
		if (doorBroken) {
			GameManager.Instance.GetCurrentLevel().OpenRoom();
			HelpManager.Instance.SwitchToNextFrame();
		} else {
			Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();
			if (selectedCell != null) {
				// Any other selected item, or none, leaves the door unchanged.
				if (selectedCell.GetEntity().Equals(targetEntity)) {
					AudioManager.Instance.PlaySound("Shot");
					targetEntity.Use();
					// After the sprite swap and the doorBroken flag, the next click takes the
					// first branch.
					GetComponent<SpriteRenderer>().sprite = brokenDoor;
					doorBroken = true;
					HelpManager.Instance.SwitchToNextFrame();
				}
			}
		}
	}
}
