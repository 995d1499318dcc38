/*
 * When the paper is used, it plays its hint animation and sound and advances the help frame.
 */
using UnityEngine;

public class Level091Paper : UseEntityBehaviour
{
    [SerializeField] private Animator _animator;

    public override void OnEntityUsed()
    {
        _animator.SetTrigger("ShowHint");
        AudioManager.Instance.PlaySound("Wind");
        HelpManager.Instance.SwitchToNextFrame(3f);
    }
}
