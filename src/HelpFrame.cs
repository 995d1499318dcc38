/*
 * Shows an animated hint over a help frame: the view sprite is placed at the frame's touch points
 * and either traces a drag path or taps with a second view. Enabling the object builds looping
 * DOTween sequences, and disabling it kills them. The nextFrameOnTouch and delay fields are read
 * by HelpManager when a touch point is clicked.
 */
using DG.Tweening;
using UnityEngine;

public class HelpFrame : MonoBehaviour
{
    public Transform[] touchPoints;
    public bool nextFrameOnTouch;
    /// <summary>
    /// Seconds HelpManager waits before advancing after a touch on this frame.
    /// </summary>
    public float delay;

    public bool enableDragAnimation;
    /// <summary>
    /// Seconds per leg between touch points, so larger values make the drag slower.
    /// </summary>
    public float dragAnimationSpeed = 1.0f;
    public float touchUpRadius = 0.5f;
    public RectTransform view;
    /// <summary>
    /// Offset added to every touch point position, so the view sits 20 right and 20 below each
    /// point.
    /// </summary>
    private Vector2 _viewDeltaPosition = new Vector2(20.0f, -20.0f);

    public bool enableTwoFingersTap;
    public RectTransform secondView;
    
    private Sequence _dragSequence;
    private Sequence _tapSequence;

    private void OnEnable()
    {
        // The drag hint needs touchPoints to hold at least one entry; with exactly one, trace is
        // empty and the loop only rotates in place.
        if (enableDragAnimation && view != null)
        {
            // Removes tweens left on the view from an earlier enable before it is repositioned.
            view.DOKill();
            view.anchoredPosition = touchPoints[0].GetComponent<RectTransform>().anchoredPosition + 
                                         _viewDeltaPosition;
            
            // Holds every touch point after the first, since the view starts on the first one.
            Vector3[] trace = new Vector3[touchPoints.Length - 1];
            for (int i = 0; i < trace.Length; i++)
            {
                trace[i] = touchPoints[i + 1].GetComponent<RectTransform>().anchoredPosition + _viewDeltaPosition;
            }

            _dragSequence = DOTween.Sequence();
            // A zero-length move snaps the view back to the first point at the start of each loop,
            // so every cycle replays the same path.
            _dragSequence.Append(view.DOAnchorPos(touchPoints[0].GetComponent<RectTransform>().anchoredPosition + _viewDeltaPosition, 0));
            _dragSequence.Append(view.DORotate(new Vector3(0, 0, 15), 0.2f));
            _dragSequence.AppendInterval(0.2f);
            for (int i = 0; i < trace.Length; i++)
            {
                _dragSequence.Append(view.DOAnchorPos(trace[i], dragAnimationSpeed).SetEase(Ease.Linear));
            }
            _dragSequence.Append(view.DORotate(new Vector3(0, 0, 0), 0.2f));
            _dragSequence.AppendInterval(0.2f);
            // -1 repeats forever. With 3 touch points and speed 1, one cycle lasts 0.2 + 0.2 + 2 ×
            // 1 + 0.2 + 0.2 = 2.8 seconds.
            _dragSequence.SetLoops(-1);
        }

        if (enableTwoFingersTap && secondView != null)
        {
            InitializeViewTapAnimation();
        }
    }

    /// <summary>
    /// Needs view set and at least two touch points: view sits on point 0 and secondView on point
    /// 1. Join makes both rotate at the same time, which shows as a two-finger tap.
    /// </summary>
    private void InitializeViewTapAnimation()
    {
        view.DOKill();
        view.anchoredPosition = touchPoints[0].GetComponent<RectTransform>().anchoredPosition + _viewDeltaPosition;
        
        secondView.DOKill();
        secondView.anchoredPosition = touchPoints[1].GetComponent<RectTransform>().anchoredPosition + _viewDeltaPosition;

        _tapSequence = DOTween.Sequence();
        _tapSequence.Append(view.DORotate(new Vector3(0, 0, 15), 0.2f));
        _tapSequence.Join(secondView.DORotate(new Vector3(0, 0, 15), 0.2f));
        _tapSequence.AppendInterval(0.2f);
        _tapSequence.Append(view.DORotate(new Vector3(0, 0, 0), 0.2f));
        _tapSequence.Join(secondView.DORotate(new Vector3(0, 0, 0), 0.2f));
        _tapSequence.AppendInterval(0.2f);
        _tapSequence.SetLoops(-1);
    }
    
    private void OnDisable()
    {
        if (enableDragAnimation && view != null)
        {
            _dragSequence.Kill();
            view.DOKill();
        }

        if (secondView != null)
        {
            secondView.DOKill();
        }

        // Killed whatever the flags, since the tap sequence exists only when it was built.
        _tapSequence?.Kill();
    }
}
