/*
 * A target spot whose active state is simply whether its sprite is drawn. Level061Box activates it
 * by dropping the ball on its collider, clicking an active spot turns it off, and Level061Button
 * reads and clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level061Place : MonoBehaviour, IPointerClickHandler
{
    private SpriteRenderer _renderer;
    private Collider2D _collider;
    
    
    void Start()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
    }

    public bool IsActive()
    {
        return _renderer.enabled;
    }

    public void Activate()
    {
        _renderer.enabled = true;
    }

    public void Deactivate()
    {
        _renderer.enabled = false;
    }

    
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks on an inactive spot do nothing.
        if (IsActive())
        {
            Deactivate();
            AudioManager.Instance.PlaySound("Pip");
            HelpManager.Instance.SwitchToNextFrame();
        }
    }

    public bool Overlaps(Vector2 position)
    {
        return _collider.OverlapPoint(position);
    }
}
