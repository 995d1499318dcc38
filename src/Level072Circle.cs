/*
 * A rotatable ring. Pressing stops any running snap tween and clicks. Releasing within 15 degrees
 * of upright snaps the ring to zero rotation over half a second and then asks the controller to
 * check the whole puzzle.
 */
using DG.Tweening;
using Extra.Behaviours;
using UnityEngine;

public class Level072Circle : ExtraRotateBehaviour {
    public Level072Controller controller;
    private Collider2D _collider;

    public override void Start() {
        base.Start();
        _collider = GetComponent<Collider2D>();
    }

    public override void OnPointerDownEvent() {
        DOTween.Kill(_transform, false);
        AudioManager.Instance.PlaySound("Button");
    }

    public override void OnPointerUpEvent() {
        if (PlacedRight()) {
            AudioManager.Instance.PlaySound("Flip");
            _transform.DOLocalRotate(Vector3.zero, 0.5f).OnComplete(() => {
                controller.CheckPuzzle();
            });
        }
    }

    public bool PlacedRight() {
        // Uses world rotation, not local rotation. For example, 350 gives a difference of 10,
        // which passes.
        var dif = Mathf.Abs(Mathf.DeltaAngle(_transform.rotation.eulerAngles.z, 0));
        return dif <= 15;
    }

    public void TurnOff() {
        _collider.enabled = false;
    }
}
