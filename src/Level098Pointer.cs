/*
 * Moves this object with UI pointer events. A press unlocks it and records its position, and a
 * drag follows the raycast world position. A release snaps it to the local position of _point at
 * depth -1. The controller's Reset sets Locked, which blocks dragging until the next press.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level098Pointer : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public bool Locked { get; set; }

    public Vector3 Position => transform.position;

    public Vector3 PreviousPosition => _previousPosition;

    [SerializeField]
    private Transform _point;

    private Vector3 _tapPosition;
    private Vector3 _previousPosition;

    private float _multiplier;

    private Vector2 _defaultColliderSize;

    private void Awake()
    {
        // Screen height over width, for example 1920 / 1080 ≈ 1.78 on a portrait screen.
        _multiplier = (float)Screen.height / Screen.width;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!Locked)
        {
            var newPosition = eventData.pointerCurrentRaycast.worldPosition;
            // Keeps the depth recorded at press, so only x and y follow the finger.
            newPosition.z = _previousPosition.z;

            transform.position = newPosition;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Each press clears a lock left by the controller's Reset.
        Locked = false;
        _previousPosition = transform.position;
        _tapPosition = eventData.pointerCurrentRaycast.worldPosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Locked = false;

        // The local position of _point is copied as a value, so it is read in _point's parent
        // space and applied in this object's parent space.
        var newPosition = _point.localPosition;
        newPosition.z = -1;

        transform.localPosition = newPosition;
    }
}
