/*
 * Turns a drag on the ball into a single swipe angle per press and passes it to the controller's
 * MoveBall.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level100Ball : MonoBehaviour , IPointerDownHandler, IDragHandler
{
    public Level100Controller controller;

    private Vector2 _tapPosition;
    private bool _swiped;

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        if (!_swiped)
        {
            // The threshold is in screen pixels; only the first crossing after each press counts.
            if (Vector2.Distance(_tapPosition, eventData.position) >= 25)
            {
                _swiped = true;

                _tapPosition -= eventData.position;
                // Flipping by 180° makes the angle point from the tap toward the finger. For
                // example, a drag 30 px right gives (-30, 0), so atan2 is 180, plus 180 gives 360,
                // which CompareAngles treats like 0°.
                var angle = Mathf.Atan2(_tapPosition.y, _tapPosition.x) * Mathf.Rad2Deg + 180.0f;

                // While the controller is disabled during a move, the swipe is used up but ignored
                // until the next press.
                if (controller.enabled)
                {
                    AudioManager.Instance.PlaySound("Rotate");
                    controller.MoveBall(angle);
                }
            }
        }
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        _tapPosition = eventData.position;
        _swiped = false;
    }
}
