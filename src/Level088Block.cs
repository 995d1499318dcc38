using DG.Tweening;
using Extra.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level088Block : CacheBehaviour, IPointerDownHandler {

    private int _index = 0;

    [SerializeField]
    private Level088Controller _controller;

    [SerializeField]
    private Transform _element;
    
    public void OnPointerDown(PointerEventData eventData) {
        Move();
    }

    private void Move() {
        AudioManager.Instance.PlaySound("Pip");
        // Completes the element's pending move, so a tap mid-move never starts a second tween on it.
        DOTween.Complete(_element);
        // Cycles through four positions: 0→1→2→3→0.
        _index = Mathf.RoundToInt(Mathf.Repeat((_index += 1), 4));
        float newPos = _controller.GetPositionByIndex(_index);
        _element.DOLocalMoveY(newPos, 0.3f).OnComplete(() => {
            // A block turned off by a solve checks no more.
            if (_collider2D.enabled) _controller.Check();
        });
    }

    public void TurnOff() {
        _collider2D.enabled = false;
    }
    
    public int GetIndex() {
        return _index;
    }
}
