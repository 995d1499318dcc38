/*
 * When its shake finishes, the picture disables itself, drops to a fixed local height with an
 * ease, plays a hit sound on landing and advances help.
 */
using DG.Tweening;
using UnityEngine;

public class Level037Picture : ShakeBehaviour
{
    public override void OnShakeComplete()
    {
        base.enabled = false;
        base.transform.DOLocalMoveY(-1.187f, 1f).SetEase(Ease.InOutExpo).OnComplete(delegate
        {
            AudioManager.Instance.PlaySound("HitBox");
        });
        HelpManager.Instance.SwitchToNextFrame(1f);
    }
}
