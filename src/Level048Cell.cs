/*
 * A board slot in a sliding-piece puzzle. It may hold a piece renderer and lists its adjacent
 * slots. It can hand its piece to an empty linked slot, after which the controller checks the
 * board.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level048Cell : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer currentPoint;
    public Level048Cell[] links;
    public Sprite requiredPoint;
    public Level048Controller controller;

    /// <summary>
    /// Local offset where a piece rests inside its slot.
    /// </summary>
    private Vector3 zeroPosition = new Vector3(0.116f, -0.058f, 0);
    
    public void OnPointerClick (PointerEventData eventData)
    {
        controller.SelectCell(this);

        AudioManager.Instance.PlaySound("Button");
    }

    public bool Valid()
    {
        // Slots without a required sprite always count as solved, even when empty.
        if (requiredPoint == null)
        {
            return true;
        }

        if (requiredPoint != null &&
            currentPoint != null &&
            currentPoint.sprite.Equals(requiredPoint))
        {
            return true;
        }

        return false;
    }

    public bool LinkedWith(Level048Cell cell)
    {
        for (int i = 0; i < links.Length; i++)
        {
            if (links[i].Equals(cell))
            {
                return true;
            }
        }

        return false;
    }

    public void Flip(Level048Cell targetCell)
    {
        // Ownership moves first: the target becomes the holder and this slot becomes empty.
        targetCell.currentPoint = currentPoint;
        currentPoint = null;

        targetCell.currentPoint.transform.parent = targetCell.transform;

        // The lock stays on through both tweens. Check releases it unless the puzzle is solved.
        controller.locked = true;

        targetCell.currentPoint.transform.DOLocalMove(zeroPosition, 0.3f)
            .OnComplete(() => {
                // Restores full size after the 0.8 shrink applied when the piece was selected.
                targetCell.currentPoint.transform.DOScale(Vector3.one, 0.25f)
                    .OnComplete(() => {
                        controller.Check();
                    });
            });
    }
}
