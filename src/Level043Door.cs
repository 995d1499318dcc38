/*
 * One click disables the collider and slides the door 0.5 units left over a second with a creak,
 * then advances help.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level043Door : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        base.GetComponent<Collider2D>().enabled = false;
        AudioManager.Instance.PlaySound("Creak");
        base.transform.DOLocalMoveX(base.transform.localPosition.x - 0.5f, 1f);
        HelpManager.Instance.SwitchToNextFrame(1.1f);
    }
}
