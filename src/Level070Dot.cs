/*
 * A dot that switches between white and a fixed opaque color and tests whether a point lies on its
 * collider. The colors and components are set in Start, so these methods need Start to have run.
 */
using UnityEngine;

public class Level070Dot : MonoBehaviour {
    private Color _colorActive;
    private Color _colorInactive;

    private SpriteRenderer _renderer;
    private Collider2D _collider;
    
    private void Start() {
        _colorActive = Color.white;
        _colorInactive = new Color32(143, 77, 27, 255);
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
    }

    public bool Overlap(Vector2 point) {
        return _collider.OverlapPoint(point);
    }
    
    public void Activate() {
        _renderer.color = _colorActive;
    }

    public void Deactivate() {
        _renderer.color = _colorInactive;
    }
}
