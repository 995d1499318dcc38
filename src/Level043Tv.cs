/*
 * Lets the player scrub this object clean by dragging over it while the matching inventory item is
 * selected. Each qualifying drag event adds a fixed step of progress. Full progress consumes the
 * item, fades the object out and advances the help hint.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level043Tv : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Grows by 0.01 per qualifying drag event, so roughly a hundred events finish the cleaning.
    /// </summary>
    public float cleaningProgress = 0;
    public Cell selectedCell;
    public Entity targetEntity;

    public void OnBeginDrag (PointerEventData eventData)
    {
        selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        AudioManager.Instance.PlaySound("Cleaning");
    }

    public void OnDrag (PointerEventData eventData)
    {
        if (selectedCell != null && selectedCell.GetEntity().Equals(targetEntity))
        {
            cleaningProgress += 0.01f;

            if(cleaningProgress >= 1)
            {
                // Cleared so later drag events in the same gesture add no more progress.
                selectedCell = null;

                targetEntity.Use();

                GetComponent<BoxCollider2D>().enabled = false;

                GetComponent<SpriteRenderer>().DOFade(0, 1f)
                    .OnComplete(() =>
                    {
                        gameObject.SetActive(false);
                    });

                HelpManager.Instance.SwitchToNextFrame(1f);
            }
        }
    }

    public void OnEndDrag (PointerEventData eventData)
    {
        selectedCell = null;
    }
}
