/*
 * A puzzle piece that turns a quarter step per click and counts as valid when its step count
 * equals the required one. After each turn animation it asks the minigame to check every piece.
 * _locked ignores clicks while the 0.4 s turn is running.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level099Element : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Quarter-turn count, kept between 0 and _degreesOfFreedom - 1 by the wrap in OnPointerClick.
    /// </summary>
    private int _rotation;

    [SerializeField]
    private int _degreesOfFreedom;

    [SerializeField]
    private int _requiredRotation;

    [SerializeField]
    private int _initilRotation;

    private bool _locked;

    private Collider2D _collider;

    [SerializeField]
    private Level099Minigame _controller;

    public bool Valid => _rotation == _requiredRotation;

    private void Start()
    {
        _rotation = _initilRotation;
        // The step count times 90 gives the angle; for example, 3 gives 270°.
        transform.localRotation = Quaternion.Euler(0, 0, _initilRotation * 90);                  
        _collider = GetComponent<Collider2D>();
    }

    public void TurnOff()
    {
        _collider.enabled = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_locked)
        {
            AudioManager.Instance.PlaySound("Rotate");

            _locked = true;
            // Wraps the count: with 4 degrees of freedom, 3 becomes 0; with 2, it toggles between
            // 0 (0°) and 1 (90°).
            _rotation = Mathf.RoundToInt(Mathf.Repeat(_rotation + 1, _degreesOfFreedom));
            transform.DOLocalRotate(new Vector3(0, 0, _rotation * 90), 0.4f)
                .SetEase(Ease.InOutBack)
                .OnComplete(() =>
                {
                    // Runs only after the turn ends, and clicks stay ignored until then, so Check
                    // sees settled rotations; a piece turned off by a solve checks no more.
                    if (_collider.enabled) _controller.Check();
                    _locked = false;
                });

            // Valid already reflects the new step while the turn is still animating, so help
            // advances at click time.
            if (Valid)
            {
                HelpManager.Instance.SwitchToNextFrame(0.5f);
            }
        }
    }
}
