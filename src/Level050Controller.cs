/*
 * Routes tile clicks. The first click selects a tile; a second click on the same tile rotates it,
 * and on another tile swaps the two. Every accepted click sets locked, which the tile tweens clear
 * later. Check succeeds only when all cells are valid, then shrinks the puzzle and opens the room.
 */
using UnityEngine;
using DG.Tweening;

public class Level050Controller : MonoBehaviour
{
    public Level050Cell selectedCell;
    public Level050Cell[] cells;
    public bool locked;

    public void SelectCell(Level050Cell targetCell)
    {
        if (!locked)
        {
            locked = true;

            if(selectedCell == null)
            {
                selectedCell = targetCell;

                targetCell.Select();
            } else
            {
                if(targetCell.Equals(selectedCell))
                {
                    // Deselect's Check waits for its 0.7 s tween, so it already sees the index
                    // that Rotate changes right after.
                    selectedCell.Deselect();
                    selectedCell.Rotate();
                } else
                {
                    selectedCell.Flip(targetCell);
                }

                selectedCell = null;
            }
        }
    }

    public void Check()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (!cells[i].Valid())
            {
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
