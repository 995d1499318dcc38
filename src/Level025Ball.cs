/*
 * A ball dragged along x between leftBounce and rightBounce. Pointer down records the world tap
 * point and the starting position. Each drag sets x to the start plus the pointer's world
 * movement, clamped to the bounds. Release snaps to one of three stops and asks the controller to
 * check.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level025Ball : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IBeginDragHandler
{
    private Vector3 tapPosition;
    private Vector3 defaultPosition;
    private Vector3 tmpPosition;
    public float leftBounce;
    public float rightBounce;
    public float targetPosition;
    public Level025Controller controller;

    public void OnDrag(PointerEventData eventData)
    {
        tmpPosition = transform.localPosition;
        // Only x follows the pointer; y and z keep their current local values.
        tmpPosition.x = defaultPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position) - tapPosition).x;
        if (tmpPosition.x <= leftBounce)
            tmpPosition.x = leftBounce;
        else if (tmpPosition.x >= rightBounce)
            tmpPosition.x = rightBounce;

        transform.localPosition = tmpPosition;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        tapPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        defaultPosition = transform.localPosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        float xPos = transform.localPosition.x;
        // Stops split at half of each bounce. With leftBounce -2 and rightBounce 2: x=-1.5 is
        // below -1 and snaps left. x=0.5 lies between -1 and 1 and snaps to 0. x=1.2 is above 1
        // and snaps right.
        if(xPos > leftBounce/2f)
        {
            if (xPos > rightBounce/2f)
                transform.localPosition = new Vector3(rightBounce, transform.localPosition.y, transform.localPosition.z);
            else
                transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
        }
        else
            transform.localPosition = new Vector3(leftBounce, transform.localPosition.y, transform.localPosition.z);

        controller.Check();
        HelpManager.Instance.SwitchToNextFrame();
    }

    public bool Valid()
    {
        // The 0.1 tolerance means only a target within 0.1 of a snap stop can be met after
        // release.
        return Mathf.Abs(targetPosition - transform.localPosition.x) <= 0.1f;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("WindUp");
    }
}
