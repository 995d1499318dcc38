/*
 * While help shows, dragging the book to local x -2.1 or less disables this component and tweens
 * the book to horizontalLimits.x.
 */
using DG.Tweening;
using UnityEngine;

public class Level065Books : DragBehaviour {

    public Level065Books() {
        onDragEvent += OnDrag;
    }

    private void OnDrag(Transform target) {
        if (HelpManager.Instance.HelpVisible()) {
            if (target.transform.localPosition.x <= -2.1f) {
                enabled = false;
                target.DOLocalMoveX(horizontalLimits.x, 0.5f);
                HelpManager.Instance.SwitchToNextFrame(1);
            }
        }
    }
}
