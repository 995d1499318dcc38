/*
 * Turns a pointer drag into one of four swipe directions. Pressing records a world position. The
 * first drag event at least _distance away from it converts the drag angle to a direction, which
 * is passed on if it matches the allowed direction or Any is set. _swiping is cleared at that
 * point, so each press yields at most one swipe.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level095SwipeHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
  private const float CIRCLE_FOURTH = Mathf.PI / 2;
  [SerializeField] private float _distance = .2f;
  [SerializeField] private Level095Minigame.QuattuorDirection _direction;

  private Action<Level095Minigame.QuattuorDirection> _onSwipeHandler = (a) => { };

  private Vector2 _tapPosition;
  private bool _swiping;

  public void OnDrag(PointerEventData eventData) {
    Vector2 pos = eventData.pointerCurrentRaycast.worldPosition;

    if (_swiping && Vector2.Distance(pos, _tapPosition) >= _distance) {
      _swiping = false;
      float angle = MathHelper.Angle(pos - _tapPosition);
      // Rounds the angle to a quarter turn k and maps it to (1 - k) mod 4: angle 0 gives 1
      // (Right), CIRCLE_FOURTH gives 0 (Top), minus CIRCLE_FOURTH gives 2 (Bottom), and π gives 3
      // (Left).
      Level095Minigame.QuattuorDirection direction = (Level095Minigame.QuattuorDirection)Mathf.RoundToInt(Mathf.Repeat(1 - Mathf.Round(angle / CIRCLE_FOURTH), 4));

      // A swipe in a disallowed direction is still consumed, since _swiping was already cleared.
      if (_direction == Level095Minigame.QuattuorDirection.Any || direction == _direction) {
        _onSwipeHandler(direction);
        AudioManager.Instance.PlaySound("Creak");
      }
    }
  }

  public void OnPointerDown(PointerEventData eventData) {
    _swiping = true;
    _tapPosition = eventData.pointerCurrentRaycast.worldPosition;
  }

  public void OnPointerUp(PointerEventData eventData) {
    _swiping = false;
  }

  public void OnSwipe(Action<Level095Minigame.QuattuorDirection> handler) {
    if (handler == null) { throw new Exception("Handler can't be null"); }
    _onSwipeHandler = handler;
  }

}
