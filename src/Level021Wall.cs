/*
 * Needs the entities in sequence to be used on the wall in order, one per click, with the
 * inventory's selected item. A correct item plays a hit, advances currentID and slides the
 * highlight. After the last item the wall and highlight are hidden, the level shakes and the room
 * opens. A wrong or missing item only plays a sound and keeps progress.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level021Wall : MonoBehaviour, IPointerClickHandler
{
    public Entity[] sequence;
    public Transform highlight;

    private int currentID = 0;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(sequence[currentID]))
        {
            AudioManager.Instance.PlaySound("Hit");
            currentID++;
            // The highlight's x is -1.98 + 0.28 per correct item; after two items it sits at
            // -1.42.
            highlight.DOLocalMoveX(-1.98f + 0.28f * currentID, 0.5f);
            if (currentID == sequence.Length)
            {
                highlight.gameObject.SetActive(false);
                gameObject.SetActive(false);
                AudioManager.Instance.PlaySound("Bricks");
                GameManager.Instance.GetCurrentLevel().Shake(1f, 0.4f);
                GameManager.Instance.GetCurrentLevel().OpenRoom();
            }
            
            HelpManager.Instance.SwitchToNextFrame();
        }
        else
            AudioManager.Instance.PlaySound("WindShort");
    }
}
