/*
 * One click disables the collider and lowers the button 0.6 units with an out-expo ease over a
 * second. The room opens when that finishes, and help advances.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level043Button : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        base.GetComponent<Collider2D>().enabled = false;
        AudioManager.Instance.PlaySound("Wind");
        base.transform.DOLocalMoveY(base.transform.localPosition.y - 0.6f, 1f).SetEase(Ease.OutExpo).OnComplete(delegate
        {
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        });
        HelpManager.Instance.SwitchToNextFrame();
    }
}
