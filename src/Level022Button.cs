/*
 * A password key that on click fades its sprite in, sends key to the controller, plays a sound,
 * then fades out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level022Button : MonoBehaviour, IPointerClickHandler
{
    public string key;
    public Level022Controller controller;

    private SpriteRenderer _renderer;
    private Collider2D _collider;

    private void Awake()
    {
        _renderer = gameObject.GetComponent<SpriteRenderer>();
        _collider = gameObject.GetComponent<Collider2D>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The collider stays off until both fades finish, so one key cannot be entered twice
        // during its animation.
        _collider.enabled = false;
        HelpManager.Instance.SwitchToNextFrame(0.5f);
        _renderer.DOFade(1f, 0.2f).OnComplete(() =>
        {
            controller.EnterPasswordKey(key);
            AudioManager.Instance.PlaySound("Button");
            _renderer.DOFade(0f, 0.2f).OnComplete(() => { _collider.enabled = true; });
        });
    }
}
