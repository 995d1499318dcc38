/*
 * Pairs flipped memory cards and detects when all are matched. When every child has lost its
 * collider, the board shrinks and the room opens.
 */
using DG.Tweening;
using UnityEngine;

public class Level026Controller : MonoBehaviour
{
    public Level026Cell openedCell;

    public void CheckPuzzle()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Every child needs a Collider2D; any one still enabled means an unmatched card
            // remains.
            if (transform.GetChild(i).GetComponent<Collider2D>().enabled)
                return;
        }
        
        transform.DOScale(0f, 1f).OnComplete(() =>
        {
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        });
    }

    public void OpenCell(Level026Cell cell)
    {
        // The first card of a pair is held until a second card arrives.
        if (openedCell == null)
            openedCell = cell;
        else
        {
            // Cards match when the sprites on their content renderers are equal.
            if (openedCell.content.GetComponent<SpriteRenderer>().sprite.Equals(cell.content.GetComponent<SpriteRenderer>().sprite))
            {
                openedCell.Open();
                cell.Open();
                CheckPuzzle();
                AudioManager.Instance.PlaySound("Success");
            }
            else
            {
                AudioManager.Instance.PlaySound("Error");
                openedCell.FlipBack();
                cell.FlipBack();
            }
            // Cleared after both outcomes so the next flip starts a new pair.
            openedCell = null;
        }
    }
}
