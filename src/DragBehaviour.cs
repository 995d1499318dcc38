/*
 * Moves a target in local space by the world-space offset of a pointer drag. Pointer down records
 * the tap point and the target's start position. Each drag step recomputes the position, clamps it
 * to the limits and optionally locks one axis. It then notifies the event subscribers and the
 * virtual hook. Release fires the completion event and its hook.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragBehaviour : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IBeginDragHandler {

    public enum Direction{Vertical, Horizontal, Both};
    public delegate void OnDragDelegate(Transform target);
    public event OnDragDelegate onDragEvent;
    public event OnDragDelegate onDragCompletedEvent;

    /// <summary>
    /// In each vector, x holds the minimum and y holds the maximum of that axis's clamp range.
    /// </summary>
    public Vector2 verticalLimits, horizontalLimits;

    public Transform dragTarget;
    public Direction dragDirection;

    private Vector3 _tapPosition, _targetInitialPosition, _dragPosition, _targetPosition;
    private Camera _camera;

    public string onDragSound;

    void Start(){
        _camera = Camera.main;
        _targetPosition = new Vector3();
    }

    public void OnPointerDown(PointerEventData eventData){
        _tapPosition = _camera.ScreenToWorldPoint(eventData.position);
        _targetInitialPosition = dragTarget.localPosition;
    }

    public void OnDrag(PointerEventData eventData){
        _dragPosition = _camera.ScreenToWorldPoint(eventData.position);

        // For example, start x 1, tap at 0 and drag to 2 give 3, which limits (0, 2) clamp to 2.
        _targetPosition.x = Mathf.Clamp(_targetInitialPosition.x + _dragPosition.x - _tapPosition.x,horizontalLimits.x,horizontalLimits.y);
        _targetPosition.y = Mathf.Clamp(_targetInitialPosition.y + _dragPosition.y - _tapPosition.y,verticalLimits.x,verticalLimits.y);
        _targetPosition.z = _targetInitialPosition.z;

        switch(dragDirection){
            // The locked axis keeps its start value, even when that value lies outside the limits.
            case Direction.Vertical: {_targetPosition.x = _targetInitialPosition.x;}break;
            case Direction.Horizontal: {_targetPosition.y = _targetInitialPosition.y;}break;
        }

        dragTarget.localPosition = _targetPosition;

        if(onDragEvent != null){
            onDragEvent(dragTarget);
        }

        OnDrag(dragTarget);
    }

    public void OnPointerUp(PointerEventData eventData){
        if(onDragCompletedEvent != null){
            onDragCompletedEvent(dragTarget);
        }

        OnDragCompleted(dragTarget);
    }

    public virtual void OnDragCompleted(Transform target){
        
    }

    public virtual void OnDrag(Transform target){

    }

    public void OnBeginDrag(PointerEventData eventData){
        // Leave the name empty to play no sound.
        if(onDragSound.Length > 0){
            AudioManager.Instance.PlaySound(onDragSound);
        }
    }

}
