/*
 * When the item is used here, fades the wire sprite in, marks it placed, stops further clicks and
 * advances the help frame.
 */
using UnityEngine;
using DG.Tweening;

public class Level043Wire : UseEntityBehaviour
{
    public bool placed;

    public override void OnEntityUsed ()
    {
        GetComponent<SpriteRenderer>().DOFade(1f, 1f);

        placed = true;

        GetComponent<Collider2D>().enabled = false;

        HelpManager.Instance.SwitchToNextFrame(1.1f);
    }
}
