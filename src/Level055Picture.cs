/*
 * When the shake completes, the picture disables itself, slides to y −1.52, and only then enables
 * the hole's collider.
 */
using UnityEngine;
using DG.Tweening;

public class Level055Picture : ShakeBehaviour
{
    public Collider2D holeCollider;

    public override void OnShakeComplete()
    {
        enabled = false;

        transform.DOLocalMoveY(-1.52f, 0.5f).OnComplete(() =>
        {
            holeCollider.enabled = true;
        });

        HelpManager.Instance.SwitchToNextFrame(1.1f);
    }
}
