/*
 * Makes a tile that turns a quarter turn on each click, animating over 0.4 s, and asks
 * Level096Minigame to check the puzzle when the turn ends. Rotation is kept as a count from 0 to
 * 3, times 90 degrees. The tile is valid when that count equals its required value.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
public class Level096Element : MonoBehaviour, IPointerClickHandler {

  private int _rotation;
  [SerializeField] private int _requiredRotation;
  [SerializeField] private int _initilRotation;

  public bool Valid { get => _rotation == _requiredRotation; }

  private bool _locked;
  private Collider2D _collider;
  [SerializeField] private Level096Minigame _controller;

  // Start is called before the first frame update
  void Start() {
    _rotation = _initilRotation;
    transform.localRotation = Quaternion.Euler(0, 0, _initilRotation * 90);
    _collider = GetComponent<Collider2D>();
  }

  public void TurnOff() {
    _collider.enabled = false;
  }

  public void OnPointerClick(PointerEventData eventData) {
    if (!_locked) {
      AudioManager.Instance.PlaySound("Rotate");

      // Ignores clicks until the tween completes, so turns cannot stack.
      _locked = true;

      // Wraps the count so 3 + 1 becomes 0.
      _rotation = Mathf.RoundToInt(Mathf.Repeat(_rotation + 1, 4));

      transform.DOLocalRotate(new Vector3(0, 0, _rotation * 90), .4f).SetEase(Ease.InOutBack).OnComplete(() => {
        // A piece turned off by a solve checks no more.
        if (_collider.enabled) _controller.Check();
        _locked = false;
      });

      if (Valid) {
        HelpManager.Instance.SwitchToNextFrame(0.5f);
      }
    }

  }
}
