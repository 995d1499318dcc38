/*
 * Level 3 box. Using it plays a cut sound, shows the opened box and advances help.
 */
using UnityEngine;

public class Level003Box : UseEntityBehaviour
{
    public GameObject openedBox;

    private void Start()
    {
        if (GameManager.Instance.GetCurrentLevel().GetID() == 3)
        {
            TutorialController.Instance.ShowMessage("Tutorial.Intro04", null);
        }
    }

    public override void OnEntityUsed()
    {
        AudioManager.Instance.PlaySound("CutBox");
        // The collider is turned off so the box cannot be used a second time.
        GetComponent<BoxCollider2D>().enabled = false;
        openedBox.SetActive(true);
        HelpManager.Instance.SwitchToNextFrame();
    }
}
