/*
 * Runs a grid puzzle whose cells are stored row-major in _cells and hold elements with open or
 * closed ports. On start it scrambles the board with a scripted list of instant moves. After each
 * animated move, Check floods outward from every source cell through pairs of facing open ports
 * and succeeds only if every destination cell was reached. On success it calls the handler, lifts
 * the board away and opens the room. Cells set Lock and Unlock around animated moves so no second
 * move starts mid-tween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Level095Minigame : MonoBehaviour {
  public enum QuattuorDirection {
    Top,
    Right,
    Bottom,
    Left,
    /// <summary>
    /// Any moves nowhere: GetCellInDirection leaves row and column unchanged for it, and swipe
    /// handlers treat it as accepting every direction.
    /// </summary>
    Any,
  }

  [Serializable]
  public struct ShuffleData {
    public int id;
    public QuattuorDirection direction;
  }

  [SerializeField] private int _rows;
  [SerializeField] private int _columns;
  [SerializeField] private List<Level095Cell> _cells;
  [SerializeField] private ShuffleData[] _shuffleSequence;

  private List<Level095Cell> _sourceCellsCache;
  private List<Level095Cell> _destinationCellsCache;
  private List<Level095Cell> _processedCells;
  private bool _locked;
  private Action _onSuccessHandler = () => { };
  private Action _onSuccessLateHandler = () => { };

  [SerializeField] private SpriteRenderer _shadow;

  public int Rows { get => _rows; }
  public int Columns { get => _columns; }

  private void Awake() {
    UpdateCache();
  }

  private void Start() {
    _processedCells = new List<Level095Cell>();

    if (Application.isPlaying) {
      StartCoroutine(Shuffle());
    }
  }

  private IEnumerator Shuffle() {
    // Waits one frame so each cell's Start has set its controller before Move is called on it.
    yield return null;

    for (int i = 0; i < _shuffleSequence.Length; i++) {
      // Each id indexes _cells directly; instant moves neither lock the board nor run Check.
      _cells[_shuffleSequence[i].id].Move(_shuffleSequence[i].direction, true);
    }
  }

  private void UpdateCache() {
    _sourceCellsCache = new List<Level095Cell>();
    _destinationCellsCache = new List<Level095Cell>();

    for (int i = 0; i < _cells.Count; i++) {
      if (_cells[i] != null) {
        switch (_cells[i].GetElementType()) {
          case Level095Element.Type.Source:
            _sourceCellsCache.Add(_cells[i]);
            break;
          case Level095Element.Type.Destination:
            _destinationCellsCache.Add(_cells[i]);
            break;
        }
      }
    }
  }

  public Level095Cell GetCellInDirection(Level095Cell cell, QuattuorDirection direction) {
    int id = GetCellId(cell);
    // Row-major decode: with 4 columns, id 9 gives row 9/4 = 2 and column 9 - 8 = 1. Top raises
    // the row index.
    int row = id / Columns;
    int column = id - (row * Columns);

    switch (direction) {

      case QuattuorDirection.Top:
        row += 1;
        break;
      case QuattuorDirection.Right:
        column += 1;
        break;
      case QuattuorDirection.Bottom:
        row -= 1;
        break;
      case QuattuorDirection.Left:
        column -= 1;
        break;
    }

    // Stepping off the grid returns null, which callers treat as no move.
    if (column < 0 || column >= Columns || row < 0 || row >= Rows) {
      return null;
    } else {
      return _cells[row * Columns + column];
    }
  }

  public Level095Cell GetNearestFreeCell(Level095Cell cell) {
    int id = GetCellId(cell);

    for (int i = 0; i < Level095Cell.SIDES; i++) {
      // Tries sides in port order Top, Right, Bottom, Left and returns the first free neighbour.
      Level095Cell candidate = GetCellInDirection(id, i);

      if (candidate != null && candidate.IsFree()) {
        return candidate;
      }
    }

    return null;
  }

  private int GetCellId(Level095Cell cell) {
    for (int i = 0; i < _cells.Count; i++) {
      if (_cells[i] == cell) {
        return i;
      }
    }

    return -1;
  }

  public void Check() {
    _processedCells.Clear();

    // Rebuilt on each check because elements, and with them sources and destinations, move between
    // cells.
    UpdateCache();

    for (int i = 0; i < _sourceCellsCache.Count; i++) {
      ProcessCell(_sourceCellsCache[i]);
    }

    for (int i = 0; i < _destinationCellsCache.Count; i++) {
      // A single unreached destination ends the check without success.
      if (!_processedCells.Contains(_destinationCellsCache[i])) {
        return;
      }
    }

    _onSuccessHandler();
    AudioManager.Instance.PlaySound("Spell");
    transform.DOLocalMoveY(7, 1).SetEase(Ease.InBack);
    _shadow.DOFade(0, 1).SetEase(Ease.InBack).OnComplete(() => {
      _shadow.gameObject.SetActive(false);
      AudioManager.Instance.PlaySound("Success");

      GameManager.Instance.GetCurrentLevel().OpenRoom();
    });
  }

  /// <summary>
  /// Depth-first flood fill. The processed list marks visited cells so loops in the path end. A
  /// link needs the open port here and the facing port on the neighbour, e.g. port 1 here and port
  /// 3 there.
  /// </summary>
  private void ProcessCell(Level095Cell cell) {
    if (_processedCells.Contains(cell)) {
      return;
    }

    _processedCells.Add(cell);

    byte[] ports = cell.Ports();

    for (int i = 0; i < ports.Length; i++) {

      if (ports[i] == Level095Cell.PORT_OPENED) {
        Level095Cell candidate = GetCellInDirection(_cells.IndexOf(cell), i);

        if (candidate != null && candidate.DirectionOpened(Level095Cell.ConvertSource2DestinationPort(i))) {
          ProcessCell(candidate);
        }
      }
    }
  }

  /// <summary>
  /// Port-indexed twin of the public lookup, using the same Top, Right, Bottom, Left order as the
  /// ports array.
  /// </summary>
  private Level095Cell GetCellInDirection(int sourceId, int port) {
    int row = sourceId / _columns;
    int column = sourceId - (row * _columns);

    switch (port) {

      case 0: // Top
        row += 1;
        break;
      case 1: // Right
        column += 1;
        break;
      case 2: // Bottom
        row -= 1;
        break;
      case 3: // Left
        column -= 1;
        break;
    }

    if (row >= 0 && column >= 0 && row < _rows && column < _columns) {
      return _cells[row * _columns + column];
    }

    return null;
  }

  /// <summary>
  /// True only if the element sits in a cell reached by the most recent Check.
  /// </summary>
  public bool IsElementPoweredUp(Level095Element element) {
    for (int i = 0; i < _processedCells.Count; i++) {
      if (_processedCells[i].GetElement() != null && _processedCells[i].GetElement().Equals(element)) {
        return true;
      }
    }

    return false;
  }

  public void SetCells(List<Level095Cell> cells) {
    _cells = cells;
  }

  public void Lock() {
    _locked = true;
  }

  public void Unlock() {
    _locked = false;
  }

  public bool Locked() {
    return _locked;
  }

  public void OnSuccess(Action handler) {
    if (handler == null) { throw new Exception("Handler can't be null"); }
    _onSuccessHandler = handler;
  }

  public void OnSuccessLate(Action handler) {
    if (handler == null) { throw new Exception("Handler can't be null"); }
    _onSuccessLateHandler = handler;
  }

}
