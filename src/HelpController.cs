using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hint of one level: the HelpFrames among its children, shown one at a time in sibling order.
/// </summary>
public class HelpController : MonoBehaviour
{
    private List<HelpFrame> _frames = new List<HelpFrame>();
    private int _current;
    private bool _blocked;

    public void Initialize()
    {
        _frames.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            HelpFrame frame = transform.GetChild(i).GetComponent<HelpFrame>();
            if (frame != null)
            {
                _frames.Add(frame);
            }
        }

        _current = 0;
        _blocked = false;
        for (int i = 0; i < _frames.Count; i++)
        {
            _frames[i].gameObject.SetActive(i == _current);
        }
    }

    /// <summary>
    /// Null once the last frame has passed.
    /// </summary>
    public HelpFrame GetCurrentFrame()
    {
        return Completed() ? null : _frames[_current];
    }

    /// <summary>
    /// Does nothing once completed, since levels switch whether or not a hint runs.
    /// </summary>
    public void SwitchToNextFrame()
    {
        if (Completed())
        {
            return;
        }

        _frames[_current].gameObject.SetActive(false);
        _current++;
        if (!Completed())
        {
            _frames[_current].gameObject.SetActive(true);
        }
    }

    public bool Completed()
    {
        return _current >= _frames.Count;
    }

    /// <summary>
    /// The pointer of a done step is hidden while the switch waits out its delay.
    /// </summary>
    public void BlockFrame()
    {
        _blocked = true;
        if (!Completed())
        {
            _frames[_current].gameObject.SetActive(false);
        }
    }

    public void UnblockFrame()
    {
        _blocked = false;
        if (!Completed())
        {
            _frames[_current].gameObject.SetActive(true);
        }
    }

    public bool Blocked()
    {
        return _blocked;
    }
}
