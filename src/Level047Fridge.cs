/*
 * Using the matching item fades the fridge in and sets placed, which Level047Clock waits for.
 */
using UnityEngine;
using DG.Tweening;

public class Level047Fridge : UseEntityBehaviour
{
    public bool placed;

    public override void OnEntityUsed ()
    {
        GetComponent<SpriteRenderer>().DOFade(1, 0.5f);

        placed = true;

        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }
}
