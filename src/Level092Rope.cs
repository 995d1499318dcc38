/*
 * A rope pulled down by dragging: it moves only vertically between 2.5 and 3.727069 in local y,
 * springs back to the top when released at 2.6 or higher, and otherwise locks, lowers the mirror
 * and settles at 2.1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level092Rope : MonoBehaviour, IDragHandler, IPointerDownHandler, IBeginDragHandler, IPointerUpHandler
{
    Vector3 tapPosition;
    Vector3 initialPosition;
    Vector3 initialMirrorPosition;

    public Transform mirror;
    public Collider2D ropeCollider;

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 dragPosition = Camera.main.ScreenToWorldPoint(eventData.position);

        // Adds the pointer's vertical world movement since the tap to the starting local y:
        // starting at 3.727069 and pulling down 1.5 gives 2.227, clamped to 2.5.
        var localPosition = initialPosition.y + (dragPosition.y - tapPosition.y);

        if (localPosition > 3.727069f)
        {
            localPosition = 3.727069f;
        }
        else if (localPosition < 2.5f)
        {
            localPosition = 2.5f;
        }

        transform.localPosition = new Vector3(initialPosition.x, localPosition, initialPosition.z);

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        tapPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.localPosition;
        initialMirrorPosition = mirror.localPosition;
        // Stops a spring-back still running so it doesn't fight the drag.
        transform.DOKill();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Pull");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (transform.localPosition.y >= 2.6f)
        {
            transform.DOLocalMoveY(3.727069f, 0.4f).SetEase(Ease.OutBack);
        }
        else
        {
            ropeCollider.enabled = false;
            mirror.DOLocalMoveY(0.6f, 0.6f).SetEase(Ease.OutBack);
            transform.DOLocalMoveY(2.1f, 0.4f).SetEase(Ease.OutBack);
        }
    }
}
