/*
 * Runs a path puzzle in which each pressed button is passed to SelectButton. The first press
 * selects a button. A later press on a button linked to the selected one turns on that link's
 * jumper and moves the selection there. Pressing across a link whose jumper is already on calls
 * Reset, which clears the selection and deselects all buttons. When the newly selected button has
 * no turns left, CheckField either finishes the puzzle or resets it.
 */
using UnityEngine;
using DG.Tweening;

public class Level054Field : MonoBehaviour
{
    public Level054Button[] buttons;
    public Level054Jumper[] jumpers;
    private Level054Button selectedButton;

    public void SelectButton(Level054Button button)
    {
        if (selectedButton == null)
        {
            AudioManager.Instance.PlaySound("Pip");
            selectedButton = button;

            selectedButton.Select();
        }
        else if (selectedButton.IsLinkedWith(button))
        {
            Level054Button.Link link = selectedButton.GetLinkForButton(button);

            if (!link.jumper.IsActivated())
            {
                AudioManager.Instance.PlaySound("Pip");
                selectedButton = button;
                selectedButton.Select();
                link.jumper.Activate();

                if (selectedButton.AvailableTurnsCount() == 0)
                {
                    CheckField();
                }
            }
            else
            {
                Reset();
            }
        }
        
        HelpManager.Instance.SwitchToNextFrame();
    }

    private void CheckField()
    {
        // A single jumper still off means the route ended early, so the attempt is reset. Only
        // when every jumper is on does the field shrink to 0 and open the room.
        for (int i = 0; i < jumpers.Length; i++)
        {
            if (!jumpers[i].IsActivated())
            {
                Reset();
                return;
            }
        }

        AudioManager.Instance.PlaySound("Success");

        transform.DOScale(0, 0.5f)
            .SetEase(Ease.InBack).OnComplete(() =>
            {
                GameManager.Instance.GetCurrentLevel().OpenRoom();
            });
    }

    private void Reset()
    {
        AudioManager.Instance.PlaySound("Error");
        transform.DOShakePosition(1, 0.1f);
        selectedButton = null;

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].Deselect();
        }
    }
}
