/*
 * Level 1 button. On start in level 1 it shows two chained tutorial messages. A click advances
 * help, rings the bell and opens the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level001Button : MonoBehaviour, IPointerClickHandler
{
    private void Start()
    {
        if (GameManager.Instance.GetCurrentLevel().GetID() == 1)
        {
            // The second message is shown from the first one's callback, so the two messages
            // appear in order.
            TutorialController.Instance.ShowMessage("Tutorial.Intro00", () => {
                TutorialController.Instance.ShowMessage("Tutorial.Intro01", null);
            });
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        HelpManager.Instance.SwitchToNextFrame();
        AudioManager.Instance.PlaySound("Bell");
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
