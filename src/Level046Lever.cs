/*
 * A draggable lever. Horizontal pointer travel tilts it. On release, a tilt past a small dead zone
 * sends the platform in one of two configured directions, and the lever eases back upright.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level046Lever : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public Vector2 tapPosition;
    private float angle;
    public Level046PathPoint.Direction leftLeverDirection;
    public Level046PathPoint.Direction rightLeverDirection;
    public Level046Platform platform;

    public void OnDrag (PointerEventData eventData)
    {
        // The screen-pixel difference is used directly as degrees. Moves beyond 25 leave the lever
        // at its last accepted tilt. Example: pressed at x 500 and dragged to x 480 gives 20
        // degrees.
        angle = tapPosition.x - eventData.position.x;

        if(Mathf.Abs(angle) <= 25)
        {
            transform.eulerAngles = new Vector3(0, 0, angle);
        }
    }

    public void OnPointerDown (PointerEventData eventData)
    {
        tapPosition = eventData.position;
    }

    public void OnPointerUp (PointerEventData eventData)
    {
        // Negative tilts read back as 360 minus their size, so -10 becomes 350 and picks the right
        // direction. Tilts within 4 degrees of upright move nothing.
        if (transform.eulerAngles.z > 4 && transform.eulerAngles.z < 180)
        {
            platform.Move(leftLeverDirection);
        }

        if (transform.eulerAngles.z < 356 && transform.eulerAngles.z > 180)
        {
            platform.Move(rightLeverDirection);
        }

        AudioManager.Instance.PlaySound("Lever");

        transform.DOLocalRotate(new Vector3(0, 0, 0), 0.3f);
    }
}
