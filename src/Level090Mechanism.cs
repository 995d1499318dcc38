/*
 * A dial with twelve 30-degree steps: each click advances the step, turns the handle clockwise and
 * the ball the other way, and asks the controller to check once the handle stops.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level090Mechanism : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Transform _handle;
    [SerializeField] private Transform _ball;
    [SerializeField] private int _requiredIndex;
    [SerializeField] private Level090Controller _controller;

    private Vector3 _rotation;
    private Vector3 _ballRotation;
    private int _index;
    private Collider2D _collider;

    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
        _rotation = new Vector3();
        _ballRotation = new Vector3();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Rotate();
    }

    private void Rotate()
    {
        AudioManager.Instance.PlaySound("Rotate");
        // The collider stays off for the half-second turn, so clicks cannot stack.
        _collider.enabled = false;

        // Step 11 advances to 12, which wraps to 0 and a rotation of 0.
        _index = Mathf.RoundToInt(Mathf.Repeat(++_index, 12f));

        _rotation.z = -_index * 30f;
        _ballRotation.z = _index * 30f;
        
        _handle.DOLocalRotate(_rotation, 0.5f).OnComplete(() =>
        {
            // Re-enabling comes before Check, so a solving Check's TurnOff leaves the collider
            // off.
            _collider.enabled = true;
            _controller.Check();
        });
        _ball.DOLocalRotate(_ballRotation, 0.5f);
        
        if (Valid())
        {
            HelpManager.Instance.SwitchToNextFrame(0.6f);
        }
    }

    public void TurnOff()
    {
        _collider.enabled = false;
    }

    public bool Valid()
    {
        return _requiredIndex == _index;
    }
}
