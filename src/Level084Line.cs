/*
 * A pooled line sprite whose height SetLength sets, clamped to 0.1..1, so a length of zero still
 * shows a 0.1 stub.
 */
using UnityEngine;

public class Level084Line : MonoBehaviour {
    private SpriteRenderer _spriteComponent;

    private void Awake() {
        _spriteComponent = GetComponent<SpriteRenderer>();
    }

    public void SetLength(float length) {
        _spriteComponent.size = new Vector2(_spriteComponent.size.x, Mathf.Clamp(length, 0.1f, 1f));
    }
}
