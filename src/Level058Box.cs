/*
 * Lets the box be dragged horizontally within xLimits and opened by a tap. OnPointerDown stores
 * the press point and position, OnDrag follows the pointer, and OnPointerUp treats a release close
 * to the press position as a tap. A tap shows the opened sprite and iso, and disables the box.
 * While help is shown, dragging to the left bound before opening, or to the right bound after
 * opening, clears _canDrag and advances the help.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level058Box : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler
{
    public Sprite openedSprite;
    public GameObject iso;

    private Transform _transform;
    private Camera _camera;
    private Vector3 _tapPosition;
    private Vector3 _initialPosition;
    private bool _canDrag = true;
    private bool _boxOpened;

    public Vector2 xLimits;

    private void Start()
    {
        _transform = transform;
        _camera = Camera.main;

        // Pushing the iso entity turns the box's collider and component back on, so the opened box
        // can be dragged again.
        iso.GetComponent<Entity>().SetOnPushAction(() =>
        {
            GetComponent<Collider2D>().enabled = true;
            enabled = true;
        });
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (_canDrag)
        {
            Vector3 newPosition = new Vector3(0, _initialPosition.y, _initialPosition.z);
            newPosition.x = Mathf.Clamp(_initialPosition.x + _camera.ScreenToWorldPoint(eventData.position).x - _tapPosition.x, xLimits.x, xLimits.y);
            _transform.localPosition = newPosition;

            // With help visible, the drag target depends on state: the closed box must reach the
            // left bound, and the opened box the right bound.
            if (HelpManager.Instance.HelpVisible())
            {
                if (newPosition.x <= xLimits.x + 0.1f && !_boxOpened)
                {
                    _canDrag = false;
                    // Reuses the release logic. eventData is not read there, so null is accepted,
                    // and it opens only if the box is still within 0.05 of its press position.
                    OnPointerUp(null);
                    HelpManager.Instance.SwitchToNextFrame();
                }
                else if(newPosition.x >= xLimits.y - 0.1f && _boxOpened)
                {
                    _canDrag = false;
                    OnPointerUp(null);
                    HelpManager.Instance.SwitchToNextFrame();
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _tapPosition = _camera.ScreenToWorldPoint(eventData.position);
        _initialPosition = transform.localPosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A release within 0.05 units of where the press began counts as a tap, not a drag.
        float distance = Vector3.Distance(_initialPosition, transform.localPosition);

        if (distance < 0.05f)
        {
            // While help is shown, a tap opens the box only after a help-guided drag has cleared
            // _canDrag. Without help, any tap opens it.
            if (!HelpManager.Instance.HelpVisible() || !_canDrag)
            {
                GetComponent<Collider2D>().enabled = false;
                GetComponent<SpriteRenderer>().sprite = openedSprite;
                iso.SetActive(true);
                enabled = false;

                HelpManager.Instance.SwitchToNextFrame();
                // Dragging is allowed again. _boxOpened switches the help-guided target to the
                // right bound.
                _canDrag = true;
                _boxOpened = true;
            }
            
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("DragTable");
    }
}
