/*
 * The door can be dragged vertically only after the handle item has been placed on it. Clicking
 * with the handle selected uses it and shows it on the door. While help is shown, releasing after
 * a drag sends the door to two units above its lower limit and advances help.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level037MiniDoor : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IDragHandler, IBeginDragHandler, IPointerUpHandler
{
    public Entity handle;
    public GameObject handleOnDoor;
    private Vector3 tapPosition;
    private Vector3 defaultPosition;
    private Vector3 tmpPosition;
    public float bottomBounce;
    private bool _targetMoved;

    public void OnDrag(PointerEventData eventData)
    {
        if (this.handleOnDoor.activeSelf)
        {
            // Subtracting the offset from the press point adds the pointer's world-space movement
            // to the position recorded at press time. Example: press at world y 1, pointer now at
            // 1.5, and the door rises 0.5.
            this.tmpPosition = this.defaultPosition - (this.tapPosition - Camera.main.ScreenToWorldPoint(eventData.position));
            this.tmpPosition.x = this.defaultPosition.x;
            this.tmpPosition.z = this.defaultPosition.z;
            // Only y follows the pointer, and it is clamped from below at bottomBounce. There is
            // no upper limit here.
            if (this.tmpPosition.y < this.bottomBounce)
            {
                this.tmpPosition.y = this.bottomBounce;
            }
            base.transform.localPosition = this.tmpPosition;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null)
        {
            if (cell.GetEntity().Equals(this.handle))
            {
                this.handle.Use();
                this.handleOnDoor.SetActive(true);
                HelpManager.Instance.SwitchToNextFrame();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.tapPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        this.defaultPosition = base.transform.localPosition;
        // Each press starts unmoved, so only a release after a drag in this press counts.
        _targetMoved = false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // A drag counts as a move only when the handle is already on the door.
        if (this.handleOnDoor.activeSelf)
        {
            AudioManager.Instance.PlaySound("Wind");
            _targetMoved = true;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (HelpManager.Instance.HelpVisible() && _targetMoved)
        {
            base.transform.DOLocalMoveY(this.bottomBounce + 2f, 0.5f);
            HelpManager.Instance.SwitchToNextFrame();
        }
    }
}
