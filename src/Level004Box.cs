/*
 * Level 4 box. When its shake completes, it swaps itself for the opened box, plays a drop sound
 * and advances help.
 */
using UnityEngine;

public class Level004Box : ShakeBehaviour
{
    public GameObject boxOpened;

    private void Start()
    {
        if (GameManager.Instance.GetCurrentLevel().GetID() == 4)
        {
            TutorialController.Instance.ShowMessage("Tutorial.Intro05", null);
        }
    }

    public override void OnShakeComplete()
    {
        enabled = false;
        boxOpened.SetActive(true);
        gameObject.SetActive(false);
        AudioManager.Instance.PlaySound("DropBox");
        HelpManager.Instance.SwitchToNextFrame();
    }
}
