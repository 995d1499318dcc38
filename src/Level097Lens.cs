/*
 * Lets the player spin a lens by dragging around its centre. Pointer down records the pointer
 * angle and the lens rotation. Each drag sets the rotation to the start rotation plus the
 * pointer's swept angle. Pointer up snaps to the nearest 30-degree step and stores that step as
 * Angle. Optional settings restrict the spin direction or clamp the range, and LateUpdate reports
 * the per-frame spin rate.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level097Lens : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

  public enum Direction {
    Any,
    Clockwise,
    Counterclockwise
  }

  public Direction direction = Direction.Any;
  public bool limitRotation;
  public float limitMin;
  public float limitMax;
  public float limitZeroAngle;

  private float _startAngle;
  private float _pointerDownAngle;
  private float _pointerDragAngle;
  private float _previousAngle;
  private float _lastTickAngle;
  private float _currentAngle;
  [SerializeField] private int _requiredAngle;
  private int _angle;

  public int Angle { get => _angle; }

  [SerializeField] private Level097Controller _controller;

  private Action<Level097Lens> _onRotationCompleteHandler = (a) => { };
  private Action<Level097Lens> _onRotateHandler = (a) => { };
  private Action<Level097Lens> _onRotationBeginHandler = (a) => { };
  private Action<Level097Lens, float> _onAngleChanged = (a, b) => { };
  private Collider2D _collider;

  // Use this for initialization
  void Start() {
    _lastTickAngle = transform.eulerAngles.z;
    _currentAngle = transform.eulerAngles.z;
    // Step index in 30-degree units, e.g. z = 240 gives 8; z from 345 up rounds to 12 rather than
    // 0.
    _angle = Mathf.RoundToInt(transform.eulerAngles.z / 30);
    _collider = GetComponent<Collider2D>();
  }

  public void TurnOff() {
    _collider.enabled = false;
  }

  private void LateUpdate() {
    float spinAmount = Mathf.Abs(Mathf.DeltaAngle(_currentAngle, transform.eulerAngles.z));
    if (spinAmount > 0) {
      // Scales the change to a per-1/50-second rate: 4 degrees over a 0.04 s frame gives 4 / 2 =
      // 2.
      float spinAmountSample = spinAmount / (Time.deltaTime * 50f);
      _onAngleChanged(this, spinAmountSample);
    }

    _currentAngle = transform.eulerAngles.z;
  }

  void IDragHandler.OnDrag(PointerEventData eventData) {
    _pointerDragAngle = GetAngle(eventData.position);
    // Example: lens at 30, pressed at pointer angle 90 and dragged to 120, gives 30 + 120 - 90 =
    // 60.
    float dragAngle = NormalizeAngle(_startAngle + _pointerDragAngle - _pointerDownAngle);
    Vector3 deltaRotation = transform.localEulerAngles;
    deltaRotation.z = dragAngle;
    if (limitRotation) {
      deltaRotation.z = ClampRotation(deltaRotation.z, limitMin, limitMax, limitZeroAngle);
    }

    float delta = Mathf.DeltaAngle(transform.localEulerAngles.z, dragAngle);
    float checkDir = Mathf.DeltaAngle(_previousAngle, dragAngle);

    _previousAngle = dragAngle;

    if (!direction.Equals(Direction.Any)) {
      switch (direction) {
        case Direction.Clockwise:
          // Clockwise means z decreasing, so any positive step, against the last sample or the
          // current rotation, drops the event.
          if (checkDir > 0 || delta > 0) {
            return;
          }
          break;
        case Direction.Counterclockwise:
          if (checkDir < 0 || delta < 0) {
            return;
          }
          break;
      }
    }

    // Drops jumps of 60 degrees or more in one event, as when the pointer crosses near the pivot
    // and its angle changes sharply.
    if (Mathf.Abs(delta) >= 60) {
      return;
    }

    transform.localRotation = Quaternion.Euler(deltaRotation);
    _onRotateHandler(this);
  }

  void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
    // Stops a running snap tween so it cannot fight the new drag.
    DOTween.Kill(transform);
    _pointerDownAngle = GetAngle(eventData.position);
    _previousAngle = _pointerDownAngle;
    _startAngle = transform.eulerAngles.z;
    _lastTickAngle = _startAngle;

    AudioManager.Instance.PlaySound("Button");
  }

  void IPointerUpHandler.OnPointerUp(PointerEventData eventData) {
    _onRotationCompleteHandler(this);

    // Snaps to the nearest step: 47 degrees gives round(1.57) = 2, so the lens tweens to 60.
    float angle = Mathf.RoundToInt(transform.localEulerAngles.z / 30);
    transform.DOLocalRotate(new Vector3(0, 0, angle * 30f), .4f);

    // Computed at once, before the tween moves; rounding gives the step the snap heads to whenever
    // local and world z agree.
    _angle = Mathf.RoundToInt(transform.eulerAngles.z / 30);

    AudioManager.Instance.PlaySound("Dig");
    HelpManager.Instance.SwitchToNextFrame(0.5f);
  }

  protected float NormalizeAngle(float angle) {
    while (angle < 0) angle += 360.0f;
    return Mathf.Repeat(angle, 360f);
  }

  /// <summary>
  /// Clamps the signed offset from zeroAngle to [min, max]. Example: zeroAngle 0, range -45..45,
  /// angle 300 gives offset -60, which is clamped to -45, returning 315.
  /// </summary>
  private float ClampRotation(float angle, float min, float max, float zeroAngle = 0) {
    zeroAngle = zeroAngle + 180;
    angle = NormalizeAngle(angle - zeroAngle) - 180;
    angle = Mathf.Clamp(angle, min, max) + 180;
    return NormalizeAngle(angle + zeroAngle);
  }

  private float GetAngle(Vector2 eventScreenPosition) {
    // Points from the pointer to the centre, so the result is offset by 180 degrees, which cancels
    // in the drag difference.
    Vector2 original = this.transform.position - Camera.main.ScreenToWorldPoint(eventScreenPosition);
    return Mathf.Atan2(original.y, original.x) * Mathf.Rad2Deg;
  }

  public float GetNormalizedAngle() {
    return NormalizeAngle(transform.eulerAngles.z);
  }

  public void OnRotate(Action<Level097Lens> handler) {
    if (handler == null) {
      throw new Exception("Handler can't be null");
    }
    _onRotateHandler = handler;
  }

  public void OnRotationComplete(Action<Level097Lens> handler) {
    if (handler == null) {
      throw new Exception("Handler can't be null");
    }
    _onRotationCompleteHandler = handler;
  }

  public void OnAngleChanged(Action<Level097Lens, float> handler) {
    if (handler == null) {
      throw new Exception("Handler can't be null");
    }
    _onAngleChanged = handler;
  }
}
