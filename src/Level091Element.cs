/*
 * A piece that steps through a list of angles on each click, rotating to the next one and asking
 * the field to check when the turn finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level091Element : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Transform _element;
    [SerializeField] private float[] _angles;
    [SerializeField] private int _requiredAngle;
    [SerializeField] private Level091Field _controller;
    
    private int _angle;
    [SerializeField] private Collider2D _collider;
    private bool _locked;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_locked)
        {
            AudioManager.Instance.PlaySound("Dig");

            // Clicks are ignored until the turn's completion callback unlocks the piece.
            _locked = true;

            // _angle is an index into _angles, not degrees: with 4 entries, 3 wraps to 0.
            _angle = Mathf.RoundToInt(Mathf.Repeat(_angle + 1, _angles.Length));

            float eulerZ = _angles[_angle];

            // Finishes any leftover tween instantly before the new turn starts.
            _element.DOComplete();
            _element.DOLocalRotate(new Vector3(0, 0, eulerZ), 0.5f).SetEase(Ease.InBack).OnComplete(() =>
            {
                _controller.Check();
                _locked = false;
            });
            
            if (Valid())
            {
                HelpManager.Instance.SwitchToNextFrame(0.6f);
            }
        }
    }
    
    public bool Valid()
    {
        return _angle == _requiredAngle;
    }

    public void Break()
    {
        _collider.enabled = false;
        // Stops a turn still running, so its callback does not check the solved field again.
        _element.DOKill();
    }
}
