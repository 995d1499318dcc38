/*
 * Clicking the box while the matching inventory item is selected uses the item, shows the opened
 * box and the dynamite, and advances help.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level034Box : MonoBehaviour, IPointerClickHandler
{
    public Entity targetEntity;
    public GameObject boxOpened;
    public GameObject dynamite;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null)
        {
            // A click with no selected cell or with a different item does nothing, so the box can
            // be tried again.
            if (cell.GetEntity().Equals(this.targetEntity))
            {
                AudioManager.Instance.PlaySound("HitBox");
                this.targetEntity.Use();
                this.boxOpened.SetActive(true);
                this.dynamite.SetActive(true);
                HelpManager.Instance.SwitchToNextFrame();
            }
        }
    }
}
