/*
 * Using the matching item on a plank drops it and fades it over half a second. The plank is then
 * hidden and reported to the controller, which opens the room after three.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level037Plank : MonoBehaviour, IPointerClickHandler
{
    public Entity targetEntity;
    public Level037Controller controller;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null)
        {
            if (cell.GetEntity().Equals(this.targetEntity))
            {
                // The collider turns off at once, so repeated clicks during the fade are not
                // handled.
                base.GetComponent<Collider2D>().enabled = false;
                base.transform.DOLocalMoveY(base.transform.localPosition.y - 1f, 0.5f);
                AudioManager.Instance.PlaySound("Hit");
                base.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f).OnComplete(delegate
                {
                    base.gameObject.SetActive(false);
                    // The report waits for the fade, so the room opens only after the last plank
                    // has gone.
                    this.controller.RemovePlank();
                });
                HelpManager.Instance.SwitchToNextFrame();
            }
        }
    }
}
