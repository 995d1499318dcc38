/*
 * One click disables the collider and lowers the field to y 0 over 0.8 s. Each frame it sets the
 * shadow alpha to (5 − y) / 5, so the shadow reaches full opacity when the field lands. The help
 * frame advances at 0.9 s, just after the move.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level057Keyboard : MonoBehaviour, IPointerClickHandler
{
    public Transform field;
    public SpriteRenderer shadow;

    public void OnPointerClick(PointerEventData eventData)
    {
        GetComponent<Collider2D>().enabled = false;
        AudioManager.Instance.PlaySound("Wind");

        field.DOLocalMoveY(0, 0.8f).OnUpdate(() =>
        {
            Color c = shadow.color;
            c.a = (5 - field.localPosition.y) / 5;
            shadow.color = c;
        }).SetEase(Ease.OutBack);

        HelpManager.Instance.SwitchToNextFrame(0.9f);
    }
}
