/*
 * Using the matching item on the dynamite changes the door sprite to its broken image, hides the
 * dynamite, plays an explosion and shakes the current level, then opens the room.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level034Dynamite : MonoBehaviour, IPointerClickHandler
{
    public Entity targetEntity;
    public SpriteRenderer door;
    public Sprite brokenSprite;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null)
        {
            if (cell.GetEntity().Equals(this.targetEntity))
            {
                this.targetEntity.Use();
                this.door.sprite = this.brokenSprite;
                // A deactivated object gets no pointer events, so this sequence cannot run a
                // second time.
                base.gameObject.SetActive(false);
                AudioManager.Instance.PlaySound("Explosion");
                // The shake lasts 1 second with strength 0.5 and vibrato 10. The room opens only
                // when the shake completes, but help advances at once.
                GameManager.Instance.GetCurrentLevel().transform.DOShakePosition(1f, 0.5f, 10, 90, false).OnComplete(delegate
                {
                    GameManager.Instance.GetCurrentLevel().OpenRoom();
                });
                HelpManager.Instance.SwitchToNextFrame();
            }
        }
    }
}
