using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The scene's input module. Normal passes the pointer on as the standalone module does; Help,
/// set by HelpManager while a hint runs, lets through only the touches the current hint frame asks
/// for and tells HelpManager when they happen.
/// </summary>
public class ExtendedInputModule : StandaloneInputModule
{
    public enum Mode
    {
        Normal,
        Help
    }

    public Mode inputFilterMode;

    // The current press was filtered out, so its drags and release are dropped with it.
    private bool _dropped;
    // The current press began at the current frame's first touch point.
    private bool _fromFirstPoint;

    protected override void ProcessPress(PointerEventData e)
    {
        _dropped = false;
        _fromFirstPoint = false;

        // The filter covers the level and the inventory cells, the hint's targets. Other UI (the
        // pause button, dialogs, keyboard) always passes, even while the frame is blocked, so
        // the player can always pause and leave.
        if (Filtering() && !OutsideHint(e.pointerCurrentRaycast.gameObject))
        {
            HelpFrame frame = HelpManager.Instance.GetCurrentFrame();
            Transform point = TouchPointAt(e.position, frame);
            _dropped = HelpManager.Instance.Blocked() || point == null;
            _fromFirstPoint = !_dropped && point == frame.touchPoints[0];
        }

        if (!_dropped)
        {
            base.ProcessPress(e);
        }
    }

    /// <summary>
    /// A press that got through runs to its end, so no level object is left half pressed.
    /// </summary>
    protected override void ProcessDrag(PointerEventData e)
    {
        if (_dropped)
        {
            return;
        }

        base.ProcessDrag(e);

        if (_fromFirstPoint && Filtering() && !HelpManager.Instance.FrameSwitchOnTouch())
        {
            HelpFrame frame = HelpManager.Instance.GetCurrentFrame();
            Transform last = frame.touchPoints[frame.touchPoints.Length - 1];
            if (frame.touchPoints.Length > 1 && Near(e.position, last, frame))
            {
                HelpManager.Instance.MarkAsReadyToSwitch();
            }
        }
    }

    protected override void ProcessRelease(PointerEventData e)
    {
        if (_dropped)
        {
            _dropped = false;
            return;
        }

        base.ProcessRelease(e);

        // After the level's own handlers: a handler that switched the frame has blocked it, so
        // one touch never switches twice.
        if (Filtering() && !HelpManager.Instance.Blocked())
        {
            Transform point = TouchPointAt(e.position, HelpManager.Instance.GetCurrentFrame());
            if (point != null)
            {
                HelpManager.Instance.OnTouchPointClick(point);
            }
        }
    }

    private bool Filtering()
    {
        return inputFilterMode == Mode.Help && HelpManager.Instance.HelpVisible() &&
               HelpManager.Instance.GetCurrentFrame() != null;
    }

    private bool OutsideHint(GameObject hit)
    {
        return hit != null && hit.GetComponent<Graphic>() != null && hit.GetComponentInParent<Cell>() == null;
    }

    private Transform TouchPointAt(Vector2 screenPosition, HelpFrame frame)
    {
        foreach (Transform point in frame.touchPoints)
        {
            if (Near(screenPosition, point, frame))
            {
                return point;
            }
        }

        return null;
    }

    private bool Near(Vector2 screenPosition, Transform point, HelpFrame frame)
    {
        return Vector2.Distance(Camera.main.ScreenToWorldPoint(screenPosition), point.position) <= frame.touchUpRadius;
    }
}
