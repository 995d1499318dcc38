/*
 * When its entity is used, the door opens the room, fades its hint out over 0.3 seconds and
 * advances help.
 */
using DG.Tweening;
using UnityEngine;

public class Level038Door : UseEntityBehaviour
{
    public SpriteRenderer hint;

    public override void OnEntityUsed()
    {
        GameManager.Instance.GetCurrentLevel().OpenRoom();
        this.hint.DOFade(0f, 0.3f);
        HelpManager.Instance.SwitchToNextFrame();
    }
}
