/*
 * A puzzle piece that flies into its set place when clicked and then asks the controller whether
 * all pieces are in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level068PuzzlePart : MonoBehaviour, IPointerClickHandler
{
    public Vector3 destinationPosition;
    public Vector3 destinationRotation;

    public Level068Controller controller;
    
    private Collider2D _collider;
    private Transform _transform;
    bool _placed;

    private void Start()
    {
        _collider = GetComponent<Collider2D>();
        _transform = transform;
        _placed = false;
    }

    private void Pickup()
    {
        // Disabling the collider first stops repeat clicks from restarting the tweens.
        _collider.enabled = false;
        _transform.DOLocalRotate(destinationRotation, 1f);
        _transform.DOLocalMove(destinationPosition, 1f).OnComplete(() => {
            // Placed is set only when the 1 s move ends, so the check right after it counts this
            // part.
            _placed = true;
            controller.CheckPuzzle();
            AudioManager.Instance.PlaySound("Button");
        });
        AudioManager.Instance.PlaySound("Pip");
        HelpManager.Instance.SwitchToNextFrame(1.1f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Pickup();
    }

    public bool IsPlaced()
    {
        return _placed;
    }
}
