/*
 * The tape is accepted only after the wire is placed and while the matching item is selected. Then
 * the collider turns off, the sprite fades to full opacity over a second and placed becomes true,
 * which the touch screen reads.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level043Tape : MonoBehaviour, IPointerClickHandler
{
    public Entity targetEntity;
    public Level043Wire wire;
    public bool placed;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (wire.placed && cell != null)
        {
            if (cell.GetEntity().Equals(this.targetEntity))
            {
                base.GetComponent<Collider2D>().enabled = false;
                base.GetComponent<SpriteRenderer>().DOFade(1f, 1f);
                this.placed = true;
                AudioManager.Instance.PlaySound("WindShort");
                HelpManager.Instance.SwitchToNextFrame(1.1f);
            }
        }
    }
}
