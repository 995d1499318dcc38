/*
 * Lets the table be dragged horizontally within xLimits, where x is the left bound and y the
 * right. When it reaches the left bound, it disables its collider and itself and advances the help
 * frames.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level056Table : MonoBehaviour, IPointerDownHandler, IDragHandler, IBeginDragHandler
{
    public Vector2 xLimits;

    private Vector3 _initialPosition;
    private Vector3 _tapPosition;
    private Transform _transform;
    private Camera _camera;

    private void Start()
    {
        _transform = transform;
        _camera = Camera.main;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 newPosition = new Vector3(0, _initialPosition.y, _initialPosition.z);
        // The new x is the x at press, plus the pointer's world-x change since press, clamped. For
        // example, a start of 2 with the pointer moved −0.5 gives 1.5. y and z stay at their press
        // values.
        newPosition.x = Mathf.Clamp(_initialPosition.x + _camera.ScreenToWorldPoint(eventData.position).x - _tapPosition.x, xLimits.x, xLimits.y);

        // Landing within 0.1 of the left bound counts as arriving. The position is still applied
        // below on that final call.
        if (newPosition.x <= xLimits.x + 0.1f)
        {
            GetComponent<Collider2D>().enabled = false;
            this.enabled = false;
            HelpManager.Instance.SwitchToNextFrame();
        }
        _transform.localPosition = newPosition;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _tapPosition = _camera.ScreenToWorldPoint(eventData.position);
        _initialPosition = _transform.localPosition;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("DragTable");
    }
}
