/*
 * A slot that holds at most one element. Clicking it passes the held element to the controller,
 * and the selected flag lets the controller refuse a cell that is already picked.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Extra.Behaviours;

public class Level087Cell : CacheBehaviour, IPointerClickHandler {
    
    [SerializeField]
    private Level087Controller _controller;

    private Vector3 _cachedPosition;
    private bool _positionCached;
    
    private Level087Element _element;

    private bool _selected = false;

    /// <summary>
    /// The world position is read on first use and then reused with z forced to -2, so a cell moved
    /// later still reports its first position.
    /// </summary>
    public Vector3 Position {
        get {
            if (!_positionCached) {
                _positionCached = true;
                _cachedPosition = transform.position;
                _cachedPosition.z = -2f;
            }
            
            return _cachedPosition;
        }
    }

    public void Select() {
        _selected = true;
    }

    public void Deselect() {
        _selected = false;
    }

    public bool Selected() {
        return _selected;
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (_element != null) {
            _controller.SelectElement(_element);
            HelpManager.Instance.SwitchToNextFrame();
        }
    }

    /// <summary>
    /// Reparents the element under this cell but leaves its local position for the caller to set.
    /// </summary>
    public void SetElement(Level087Element element) {
        _element = element;
        _element.SetParent(_transform);
    }
}
