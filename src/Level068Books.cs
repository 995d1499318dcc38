/*
 * A book that finishes its slide by itself while help shows. Any drag marks it as moved, and the
 * next completed drag disables this component. It then tweens the book to horizontalLimits.x for
 * Left or horizontalLimits.y for Right.
 */
using DG.Tweening;
using UnityEngine;

public class Level068Books : DragBehaviour {
    public enum TargetDirection {
        Left,
        Right
    }

    public TargetDirection targetDirection;

    private bool _moved;

    public Level068Books() {
        onDragEvent += OnDrag;
        onDragCompletedEvent += OnDragCompleted;
    }

    private void OnDrag(Transform target) {
        if (HelpManager.Instance.HelpVisible()) {
            _moved = true;
        }
    }
    
    
    private void OnDragCompleted(Transform target) {
        if (HelpManager.Instance.HelpVisible() && _moved) {
            enabled = false;
            target.DOLocalMoveX(targetDirection == TargetDirection.Left ? horizontalLimits.x : horizontalLimits.y, 0.5f);
            HelpManager.Instance.SwitchToNextFrame(1);
        }
    }
}
