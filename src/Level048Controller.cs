/*
 * Two-click move logic for the sliding-piece board. The first click picks an occupied slot and
 * shrinks its piece. The second click moves it to an empty linked slot, or cancels. Check runs
 * after each move; once every listed slot is valid, it shrinks the board away and opens the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level048Controller : MonoBehaviour
{
    public Level048Cell selectedCell;
    public bool locked;

    public Level048Cell[] cellsToCheck;

    public void SelectCell(Level048Cell targetCell)
    {
        if (!locked)
        {
            locked = true;

            if (selectedCell == null)
            {
                // Clicking an empty slot first leaves nothing selected.
                if (targetCell.currentPoint != null)
                {
                    selectedCell = targetCell;

                    selectedCell.currentPoint.transform.DOScale(Vector3.one * 0.8f, 0.5f);
                }

                locked = false;
            }
            else
            {
                if (selectedCell.LinkedWith(targetCell) && targetCell.currentPoint == null)
                {
                    // Flip keeps locked set until its animation reaches Check.
                    selectedCell.Flip(targetCell);
                }
                else
                {
                    // For an invalid target, the piece regrows and the selection is dropped.
                    selectedCell.currentPoint.transform.DOScale(Vector3.one, 0.5f);

                    selectedCell = null;

                    locked = false;
                }

                selectedCell = null;
            }

            // Advances the help frame for every click accepted while unlocked.
            HelpManager.Instance.SwitchToNextFrame();
        }
    }
    

    public void Check()
    {
        for (int i = 0; i < cellsToCheck.Length; i++)
        {
            if (!cellsToCheck[i].Valid())
            {
                // An unsolved board releases the lock. A solved board stays locked, so no more
                // moves are taken.
                locked = false;

                return;
            }
        }

        AudioManager.Instance.PlaySound("Success");

        transform.DOScale(0, 1)
            .OnComplete(() =>
            {
                gameObject.SetActive(false);

                GameManager.Instance.GetCurrentLevel().OpenRoom();
            });
    }
}
