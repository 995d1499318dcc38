/*
 * Runs the help overlay. It creates a help prefab under helpContainer, and while help is shown it
 * switches the input module into help filtering. Frame switches go through a coroutine: the frame
 * is blocked, the coroutine waits the delay, advances the controller, clears the ready flag and
 * unblocks. Unblocking returns input to Normal once the controller reports completion. Hide and
 * Show pause and restore the filter mode, and Clean removes everything.
 */
using System.Collections;
using UnityEngine;

public class HelpManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other components reach the last-awakened manager through Instance.
    /// </summary>
    private static HelpManager _instance;
    public static HelpManager Instance
    {
        get { return _instance; }
    }
    
    public ExtendedInputModule inputModule;

    public RectTransform helpContainer;

    private HelpController _controller;

    /// <summary>
    /// Set by MarkAsReadyToSwitch so that a touch can advance frames that do not have
    /// nextFrameOnTouch; a completed switch clears it.
    /// </summary>
    private bool _readyToSwitch;

    // Input data
    private ExtendedInputModule.Mode _currentInputMode;

    private void Awake()
    {
        _instance = this;
    }

    public void Clean()
    {
        // A frame switch still waiting out its delay belongs to the help being cleaned away.
        StopAllCoroutines();
        _controller = null;
        for (int i = 0; i < helpContainer.childCount; i++)
        {
            Destroy(helpContainer.GetChild(i).gameObject);
        }

        inputModule.inputFilterMode = ExtendedInputModule.Mode.Normal;
    }

    public void InitializeHelp(HelpController helpPrefab)
    {
        _controller = Instantiate(helpPrefab);
        // With worldPositionStays false, the prefab keeps its local layout inside the container.
        _controller.transform.SetParent(helpContainer, false);

        inputModule.inputFilterMode = ExtendedInputModule.Mode.Help;
        _controller.Initialize();
    }
    
    public void SwitchToNextFrame()
    {
        SwitchToNextFrame(0.0f);
    }

    /// <summary>
    /// Each call starts its own coroutine, so two calls before the first delay ends advance two
    /// frames. Nothing happens when no help is loaded.
    /// </summary>
    public void SwitchToNextFrame(float delay)
    {
        if (_controller != null)
        {
            Block();

            StartCoroutine(SwitchFrameCoroutine(delay));
        }
    }

    public void Block()
    {
        if (_controller != null)
        {
            _controller.BlockFrame();
        }
    }

    public void Unblock()
    {
        if (_controller != null)
        {
            _controller.UnblockFrame();
            if (_controller.Completed())
            {
                inputModule.inputFilterMode = ExtendedInputModule.Mode.Normal;
            }
        }
    }

    public bool Blocked()
    {
        return _controller.Blocked();
    }

    /// <summary>
    /// Uses the current frame's delay. For example, a frame with delay 0.5 advances half a second
    /// after the touch.
    /// </summary>
    public void OnTouchPointClick(Transform releasePoint)
    {
        if (!_controller.Completed())
        {
            if (_controller.GetCurrentFrame().nextFrameOnTouch || _readyToSwitch)
            {
                SwitchToNextFrame(_controller.GetCurrentFrame().delay);
            }
        }
    }

    public bool HelpVisible()
    {
        return _controller != null;
    }

    public bool FrameSwitchOnTouch()
    {
        if (_controller != null)
        {
            if (!_controller.Completed())
            {
                 return _controller.GetCurrentFrame().nextFrameOnTouch;
            }
        }

        return false;
    }

    public void MarkAsReadyToSwitch()
    {
        _readyToSwitch = true;
    }

    public HelpFrame GetCurrentFrame()
    {
        return _controller.GetCurrentFrame();
    }

    private IEnumerator SwitchFrameCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        
        _controller.SwitchToNextFrame();
        // Cleared after every switch, so readiness never carries over to the next frame.
        _readyToSwitch = false;
        
        Unblock();
    }

    public void Hide()
    {
        helpContainer.gameObject.SetActive(false);
        // Saves the filter mode for Show, which should follow Hide because it restores whatever
        // mode was stored here.
        _currentInputMode = inputModule.inputFilterMode;
        inputModule.inputFilterMode = ExtendedInputModule.Mode.Normal;
    }

    public void Show()
    {
        helpContainer.gameObject.SetActive(true);
        inputModule.inputFilterMode = _currentInputMode;
    }
}
