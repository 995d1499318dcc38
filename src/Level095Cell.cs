/*
 * Holds one grid cell of a sliding puzzle. A swipe moves the cell's element into the neighbouring
 * empty cell that the parent Level095Minigame finds. The cell also reports the element's port
 * flags for the connectivity check. An animated move locks the minigame until the tween ends, then
 * unlocks it and runs Check; instant moves, used by the shuffle, skip both.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Level095Cell : MonoBehaviour {
  public const int PORT_OPENED = 1;
  public const int PORT_CLOSED = 0;
  public const int SIDES = 4; // Top Right Bottom Left

  private Level095SwipeHandler _handler;
  [SerializeField] private Level095Element _element;
  /// <summary>
  /// An empty cell reports all ports closed, so no connection ever passes through it.
  /// </summary>
  private byte[] _emptyPorts = new byte[SIDES];
  private Level095Minigame _controller;

  private void Awake() {
    _handler = GetComponent<Level095SwipeHandler>();
  }

  private void Start() {
    // The cell must be a direct child of the minigame; until Start runs, _controller is unset and
    // Move cannot work.
    _controller = transform.parent.GetComponent<Level095Minigame>();
    _handler.OnSwipe(direction => {
      Move(direction, false);
    });
  }

  public void Move(Level095Minigame.QuattuorDirection direction, bool instant) {
    // A move needs an unlocked board, an element in this cell and an element not marked as fixed.
    if (!_controller.Locked() && _element != null && _element.CanTransit()) {
      Level095Cell freeCell = _controller.GetCellInDirection(this, direction);

      if (freeCell != null && freeCell.IsFree()) {
        if (!instant) {
          _controller.Lock();
          freeCell.SetElement(_element, () => {
            _controller.Unlock();
            _controller.Check();
          });
          HelpManager.Instance.SwitchToNextFrame(1);
        } else {
          freeCell.SetElementInstant(_element);
        }
        // Cleared after the handover so the element belongs to exactly one cell.
        _element = null;
      }
    }
  }

  public byte[] Ports() {
    if (_element != null) {
      return _element.Ports();
    }

    return _emptyPorts;
  }

  public bool DirectionOpened(int port) {
    return Ports()[port] == PORT_OPENED;
  }

  public static int ConvertSource2DestinationPort(int port) {
    // Gives the facing port on the neighbour: port 1 (Right) becomes (1+2) mod 4 = 3 (Left), and
    // port 2 (Bottom) becomes 0 (Top).
    return Convert.ToInt16(Mathf.Repeat(port + 2, SIDES));
  }

  public Level095Element.Type GetElementType() {
    if (_element != null) {
      return _element.GetElementType();
    }

    // Empty cells report Path, so the minigame's source and destination caches skip them.
    return Level095Element.Type.Path;
  }

  public Level095Element GetElement() {
    return _element;
  }

  public bool IsFree() {
    return _element == null;
  }

  public void SetElement(Level095Element element, Action callback) {
    _element = element;
    _element.transform.SetParent(_handler.transform);
    _element.UpdatePosition(callback);
  }

  public void SetElementInstant(Level095Element element) {
    _element = element;
    _element.transform.SetParent(_handler.transform);
    _element.UpdatePositionInstant();
  }

}
