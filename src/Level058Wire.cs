/*
 * Pushing wireEntity enables this wire's collider so the entity can be used on it. Using it
 * disables the collider again and fades the wire in. Both iso colliders are enabled only after
 * that fade ends.
 */
using UnityEngine;
using DG.Tweening;

public class Level058Wire : UseEntityBehaviour
{
    public Entity wireEntity;
    public Collider2D isoLeftCollider;
    public Collider2D isoRightCollider;

    public override void Start()
    {
        wireEntity.SetOnPushAction(() =>
        {
            GetComponent<Collider2D>().enabled = true;

        });
    }

    public override void OnEntityUsed()
    {
        AudioManager.Instance.PlaySound("Electricity");
        GetComponent<Collider2D>().enabled = false;

        GetComponent<SpriteRenderer>().DOFade(1, 0.5f).OnComplete(() =>
        {
            isoLeftCollider.enabled = true;
            isoRightCollider.enabled = true;
        });

        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }
}
