/*
 * When the entity is pushed, slides the drag behaviour's object to its minimum horizontal limit
 * and disables further dragging.
 */
using DG.Tweening;
using UnityEngine;

public class Level072Key : MonoBehaviour {
    public Entity entity;
    public DragBehaviour dragBehaviour;

    void Start() {
        entity.SetOnPushAction(delegate {
            dragBehaviour.transform.DOLocalMoveX(dragBehaviour.horizontalLimits.x, 0.2f).SetEase(Ease.InExpo);
            dragBehaviour.enabled = false;
        });
    }
}
