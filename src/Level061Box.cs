/*
 * Lets the player drag a ball from this box onto target places. Pressing spawns the ball one unit
 * above the tap, and dragging moves it by the pointer's offset from the tap. Releasing tests the
 * ball's spot against every place, activating each one it overlaps, and then parks the ball at x
 * -10.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level061Box : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {
    private Vector3 _initialPosition;
    private Vector3 _tapPosition;
    private Transform _transform;

    private Camera _camera;

    public Transform ball;

    public Level061Place[] places;

    /// <summary>
    /// Blocks a second press until OnPointerUp clears it.
    /// </summary>
    private bool _busy;

    private void Start() {
        _camera = Camera.main;
        _transform = transform;
    }

    public void OnDrag(PointerEventData eventData) {
        Vector3 worldPoint = _camera.ScreenToWorldPoint(eventData.position) - _tapPosition;

        ball.position = _initialPosition + worldPoint + Vector3.up - Vector3.forward;
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (_busy) {
            return;
        }
        _tapPosition = _camera.ScreenToWorldPoint(eventData.position);
        _initialPosition = _tapPosition;
        _initialPosition.z = 0;
        AudioManager.Instance.PlaySound("Button");
        ball.position = _initialPosition + Vector3.up - Vector3.forward;
        _busy = true;
    }

    public void OnPointerUp(PointerEventData eventData) {
        // The test uses the ball's spot, one unit above the pointer, not the pointer itself.
        Vector2 point = ball.position;
        ball.position = Vector3.left * 10;

        for (int i = 0; i < places.Length; i++) {
            if (places[i].Overlaps(point)) {
                places[i].Activate();
                AudioManager.Instance.PlaySound("Button");
                HelpManager.Instance.SwitchToNextFrame();
            }
        }
        
        _busy = false;
    }
}
