/*
 * A holdable button for the spinning-arrow puzzle: a non-switch button keeps the arrow spinning
 * every frame it is held, while a switch button moves control to the next arrow on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level092Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] private Level092Controller _controller;

    private bool _activated;

    [SerializeField] private bool _swith;
    [SerializeField] private Sprite[] _sprites;
    [SerializeField] private SpriteRenderer _renderer;

    public void OnPointerDown(PointerEventData eventData)
    {
        _activated = true;
        // Index 1 is the pressed sprite and index 0 the released one, so _sprites needs two
        // entries.
        _renderer.sprite = _sprites[1];
        AudioManager.Instance.PlaySound("Button");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Dig");
        _renderer.sprite = _sprites[0];
        _activated = false;

        if (_swith)
        {
            _controller.SwitchArrow();
        }
        else
        {
            AudioManager.Instance.PlaySound("WindShort");
        }
    }

    private void Update()
    {
        if (_activated && !_swith)
        {
            _controller.Rotate();
        }
    }
}
