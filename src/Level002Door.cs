/*
 * Level 2 door. It shows chained intro tutorials when level 2 is current, and using it opens the
 * room and advances help.
 */
using UnityEngine;

public class Level002Door : UseEntityBehaviour
{
    private void Start()
    {
        if (GameManager.Instance.GetCurrentLevel().GetID() == 2)
        {
            TutorialController.Instance.ShowMessage("Tutorial.Intro02", () => {
                TutorialController.Instance.ShowMessage("Tutorial.Intro03", null);
            });
        }
    }

    public override void OnEntityUsed()
    {
        GameManager.Instance.GetCurrentLevel().OpenRoom();
        HelpManager.Instance.SwitchToNextFrame();
    }
}
