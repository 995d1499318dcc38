/*
 * Runs a trace puzzle in which a dragged pointer must go from A to B and back to A without
 * touching the wrong coloured point. Level098Point reports each trigger contact through
 * EnterPoint, which advances a two-state machine. A wrong contact calls Reset, which puts the
 * point and pointer back at the positions cached in Start and locks dragging. Finishing calls
 * Complete, which disables the pointer and slides the panel out before opening the room. Show and
 * Hide slide the panel in and out until the puzzle is finished.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level098Controller : MonoBehaviour
{
    public enum Point
    {
        A,
        B,
        Yellow,
        Blue
    }

    /// <summary>
    /// Only A and B are ever stored here; Yellow and Blue serve only as inputs to EnterPoint.
    /// </summary>
    private Point _currentPoint = Point.A;

    [SerializeField]
    private Transform _pointTransform;

    [SerializeField]
    private Transform _pointerTransform;

    [SerializeField]
    private Level098Pointer _pointer;

    private Vector3 _initialPointPosition;
    private Vector3 _initialPointerPosition;

    private bool _completed;

    private void Start()
    {
        // Cached local positions are what Reset restores after a wrong contact.
        _initialPointPosition = _pointTransform.localPosition;
        _initialPointerPosition = _pointerTransform.localPosition;
    }

    public void EnterPoint(Point point)
    {
        // Trace: at A, entering B moves to B with a pip; at B, entering A completes. Blue while at
        // A, or Yellow while at B, resets. Any other contact, such as A again while at A, only
        // pips and keeps the state.
        switch (_currentPoint)
        {
            case Point.A:
                switch (point)
                {
                    case Point.Blue:
                        Reset();
                        break;
                    case Point.B:
                        _currentPoint = Point.B;
                        AudioManager.Instance.PlaySound("Pip");
                        break;
                    default:
                        AudioManager.Instance.PlaySound("Pip");
                        break;
                }

                break;
            case Point.B:
                switch (point)
                {
                    case Point.Yellow:
                        Reset();
                        break;
                    case Point.A:
                        _currentPoint = Point.A;
                        Complete();
                        break;
                    default:
                        AudioManager.Instance.PlaySound("Pip");
                        break;
                }

                break;
        }
    }

    private void Reset()
    {
        _pointTransform.localPosition = _initialPointPosition;
        _pointerTransform.localPosition = _initialPointerPosition;
        // OnDrag ignores moves while Locked is set; the next press on the pointer clears it.
        _pointer.Locked = true;
        _currentPoint = Point.A;
        AudioManager.Instance.PlaySound("Error");
    }

    private void Complete()
    {
        // Setting this flag makes every later Show and Hide call do nothing.
        _completed = true;
        _pointer.enabled = false;
        AudioManager.Instance.PlaySound("Spell");
        // Slides to local x 10 over 1 s after a 1 s delay; Wind plays as the slide starts, and the
        // room opens only when it ends.
        transform
            .DOLocalMoveX(10, 1).SetEase(Ease.InBack).SetDelay(1)
            .OnComplete(() =>
            {
                AudioManager.Instance.PlaySound("Success");
                GameManager.Instance.GetCurrentLevel().OpenRoom();
            })
            .OnStart(() =>
            {
                AudioManager.Instance.PlaySound("Wind");
            });
    }

    public void Show()
    {
        if (!_completed)
        {
            AudioManager.Instance.PlaySound("WindShort");

            transform
                .DOLocalMoveX(0, 1).SetEase(Ease.OutBack);
        }
    }

    public void Hide()
    {
        if (!_completed)
        {
            AudioManager.Instance.PlaySound("Tap");

            transform
                .DOLocalMoveX(10, 1).SetEase(Ease.InBack);
        }
    }
}
