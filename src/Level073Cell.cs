/*
 * A toggle cell in a grid puzzle. A click while the controller is unlocked locks it, flips the
 * cell's sprite and state, and asks the controller to check. The controller is unlocked again only
 * if the check fails. Valid reports whether the cell matches its required state. Required cells
 * show a sphere gizmo in the editor.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level073Cell : MonoBehaviour, IPointerClickHandler {
    private SpriteRenderer _renderer;
    private Collider2D _collider;

    private bool _activated;
    public bool required;
    public Level073Minigame controller;
    public AudioClip cellSound;

    private void Awake() {
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
        if (controller.Locked() == false) {
            AudioManager.Instance.PlaySound("Pip");
            // The lock is taken before the check so a solved board stays locked. The help frame
            // advances on every accepted click.
            controller.Lock();
            if (_activated) {
                _renderer.sprite = controller.disabledSprite;
                _activated = false;
                if (!controller.Check()) {
                    controller.Unlock();
                }
            }
            else {
                _renderer.sprite = controller.activeSprite;
                _activated = true;
                if (!controller.Check()) {
                    controller.Unlock();
                }
            }
            HelpManager.Instance.SwitchToNextFrame();
        }
    }

    public bool Valid() {
        return _activated == required;
    }

    public void TurnOff() {
        _collider.enabled = false;
    }

    private void OnDrawGizmos() {
        if (required) {
            Gizmos.DrawSphere(transform.position, 0.1f);
        }
    }
}
