/*
 * Lets the handle be dragged vertically between limits. Reaching the lower limit locks the handle,
 * opens the current level's room and advances the help.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level058Handler : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    private Transform _transform;
    private Camera _camera;
    private Vector3 _tapPosition;
    private Vector3 _initialPosition;
    public Vector2 yLimits;

    private void Start()
    {
        _transform = transform;
        _camera = Camera.main;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Once the handle locks itself by clearing enabled, this guard stops any further drag
        // calls from moving it.
        if (enabled)
        {
            Vector3 newPosition = new Vector3(_initialPosition.x, 0, _initialPosition.z);
            // Clamp uses yLimits.y as the minimum and yLimits.x as the maximum, so x holds the
            // upper bound and y the lower.
            newPosition.y = Mathf.Clamp(_initialPosition.y + _camera.ScreenToWorldPoint(eventData.position).y - _tapPosition.y, yLimits.y, yLimits.x);

            // Exact equality works here because Clamp returns yLimits.y itself whenever the
            // pointer passes below it.
            if(newPosition.y == yLimits.y)
            {
                enabled = false;
                GetComponent<Collider2D>().enabled = false;
                GameManager.Instance.GetCurrentLevel().OpenRoom();
                HelpManager.Instance.SwitchToNextFrame();
            }

            _transform.localPosition = newPosition;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _tapPosition = _camera.ScreenToWorldPoint(eventData.position);
        _initialPosition = transform.localPosition;
    }
}
