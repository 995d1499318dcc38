/*
 * Clicking the door while the matching inventory item is selected uses the item, plays a short
 * sound, shows the dynamite object and advances help.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level034Door : MonoBehaviour, IPointerClickHandler
{
    public Entity targetEntity;
    public GameObject dynamite;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null)
        {
            // Without a selected cell holding the target entity, the click is ignored.
            if (cell.GetEntity().Equals(this.targetEntity))
            {
                AudioManager.Instance.PlaySound("WindShort");
                this.targetEntity.Use();
                this.dynamite.SetActive(true);
                HelpManager.Instance.SwitchToNextFrame();
            }
        }
    }
}
