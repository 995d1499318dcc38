/*
 * Turns the centre part a quarter step per click and keeps a 0–3 count. The controller compares
 * that count with each dynamic link's requiredRotation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level100Center : MonoBehaviour, IPointerClickHandler
{
    public Level100Controller controller;

    private int _rotation;

    public int GetRotation()
    {
        return _rotation;
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored while this turn is animating and while the controller is disabled
        // during a ball move.
        if (!DOTween.IsTweening(transform) && controller.enabled)
        {
            AudioManager.Instance.PlaySound("Lever");

            // Wraps 3 to 0; the count changes at click time, before the turn animation ends.
            _rotation = (int)Mathf.Repeat(_rotation + 1, 4);
            transform
                .DOLocalRotate(new Vector3(0, 0, _rotation * 90), 0.5f)
                .SetEase(Ease.InBack);
            HelpManager.Instance.SwitchToNextFrame(0.7f);
        }
    }
}
