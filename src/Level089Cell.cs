/*
 * A clickable cell that steps its icon through the field's icon set, asks the field to check the
 * whole puzzle, and asks the help manager for its next frame when it lands on its required index.
 */
using Extra.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level089Cell : CacheBehaviour, IPointerDownHandler
{
    [SerializeField] private Level089Field _field;
    [SerializeField] private int _requiredIndex;

    private int _index;
    
    public void OnPointerDown(PointerEventData eventData)
    {
        Switch();
    }

    private void Switch()
    {
        AudioManager.Instance.PlaySound("Button");

        // Wraps past the last icon: with 3 icons, index 2 becomes 0.
        _index = Mathf.RoundToInt(Mathf.Repeat(++_index, _field.GetIconsCount()));

        _spriteRenderer.sprite = _field.GetIconByIndex(_index);

        _field.Check();

        if (Valid())
        {
            HelpManager.Instance.SwitchToNextFrame();
        }
    }

    public void TurnOff()
    {
        _collider2D.enabled = false;
    }

    public bool Valid()
    {
        return _requiredIndex == _index;
    }
}
