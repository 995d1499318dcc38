/*
 * A draggable mirror for the beam puzzle: picking it up resets the controller's beams, dragging
 * follows the pointer's raycast hit, and releasing snaps it to the nearest grid point and recasts
 * the beam. Its collider is enlarged to radius 5 while held and restored to 0.28 on release.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level094Mirror : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private Vector3 _tapPosition;
    private Vector3 _previousPosition;
    private float _multiplier;

    [SerializeField] private Level094Grid _grid;
    [SerializeField] private Level094Controller _controller;

    private CircleCollider2D _collider;

    public bool Locked { get; set; }
    public Vector3 Position => transform.position;
    public Vector3 PreviousPosition => _previousPosition;

    private void Awake()
    {
        _multiplier = (float) Screen.height / Screen.width;
        _collider = GetComponent<CircleCollider2D>();
    }

    private void Start()
    {
        Vector3 position = _grid.GetGridPosition(transform.localPosition);
        position.z = -1f;
        transform.localPosition = position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!Locked)
        {
            Vector3 position = eventData.pointerCurrentRaycast.worldPosition;

            // A zero position, which is what an empty raycast result holds, is skipped so the
            // mirror doesn't jump to the origin.
            if (position.sqrMagnitude > 0)
            {
                // Keeps the world z the mirror had when picked up.
                position.z = _previousPosition.z;
                transform.position = position;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Locked = false;
        _previousPosition = transform.position;
        _tapPosition = eventData.pointerCurrentRaycast.worldPosition;
        _controller.Reset();
        _collider.radius = 5f;
    
        AudioManager.Instance.PlaySound("Button");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Locked = false;
        
        Vector3 position = _grid.GetGridPosition(transform.localPosition);
        position.z = -1f;
        transform.localPosition = position;

        _collider.radius = 0.28f;
        // Recasts after snapping so the beam uses the mirror's final grid position.
        _controller.Raycast();
        
        AudioManager.Instance.PlaySound("Dig");
        HelpManager.Instance.SwitchToNextFrame(0.3f);
    }
}
