/*
 * A single click disables the box's collider and slides it to targetPosition. The remote's
 * collider is enabled only after that 0.5 s move finishes. The help frame advances just after, at
 * 0.6 s.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level056Box : MonoBehaviour, IPointerClickHandler
{
    public Vector3 targetPosition;
    public Collider2D remoteCollider;

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("ShelveOpen");

        GetComponent<Collider2D>().enabled = false;

        transform.DOLocalMove(targetPosition, 0.5f).SetEase(Ease.InBack).OnComplete(delegate {
            remoteCollider.enabled = true;
        });
        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }
}
