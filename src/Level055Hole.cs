/*
 * When the entity is used on the hole, the handle fades in. Its collider is enabled only after the
 * 0.5 s fade ends.
 */
using UnityEngine;
using DG.Tweening;

public class Level055Hole : UseEntityBehaviour
{
    public SpriteRenderer handleRenderer;
    public Collider2D handleCollider;

    public override void OnEntityUsed()
    {
        AudioManager.Instance.PlaySound("Button");
        handleRenderer.DOFade(1, 0.5f).OnComplete(() =>
        {
            handleCollider.enabled = true;
        });

        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }
}
