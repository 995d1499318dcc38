/*
 * Casts a ray from the source along a fixed direction and notifies whatever receiver it hits. It
 * then draws the beam by stretching a sprite from the source to the hit point. Reset hides the
 * beam again.
 */
using UnityEngine;

public class Level094Source : MonoBehaviour {
  [SerializeField] private Vector2 _direction;
  [SerializeField] private Transform _source;
  [SerializeField] private SpriteRenderer _laser;

  [SerializeField] private Level094Controller _controller;

  public void UpdateRay() {
    RaycastHit2D hit = Physics2D.Raycast(_source.position, _direction, 10, LayerMask.GetMask("Default"));

    if (hit.collider != null) {
      Level094Receiver reciver = hit.collider.gameObject.GetComponent<Level094Receiver>();

      if (reciver != null) {
        reciver.Hit();
      } else if (hit.collider.gameObject.name.Contains("Receiver")) {
        _controller.ActivateReceiver();
      }

      _laser.gameObject.SetActive(true);
      _laser.size = new Vector2(0.16f, hit.distance);
      _laser.transform.position = _source.position;

      Vector2 dir = hit.point - (Vector2)_source.position;
      // Atan2 measures from +X, but the sprite's length lies along its local Y (its size height is
      // the hit distance), hence minus 90; a hit straight above gives 90 - 90 = 0.
      float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;

      _laser.transform.localRotation = Quaternion.Euler(0, 0, angle);
    }
  }

  public void Reset() {
    _laser.gameObject.SetActive(false);
  }
}
