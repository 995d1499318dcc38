/*
 * Works as a press button: pressing shows sprite 1 and plays a sound, and releasing restores
 * sprite 0 and asks the controller to check the lenses.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level097Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

  [SerializeField] private SpriteRenderer _renderer;
  [SerializeField] private Sprite[] _sprites;
  [SerializeField] private Level097Controller _controller;

  public void OnPointerDown(PointerEventData eventData) {
    _renderer.sprite = _sprites[1];
    AudioManager.Instance.PlaySound("Button");
  }

  public void OnPointerUp(PointerEventData eventData) {
    AudioManager.Instance.PlaySound("Tap");
    _renderer.sprite = _sprites[0];
    _controller.Check();
  }
}
