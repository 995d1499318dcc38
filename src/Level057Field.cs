/*
 * Checks that cells are activated in the order of the cells array. cellIndex counts correct
 * presses. After the last correct cell, the field rises to y 5 while the shadow fades, and then
 * the room opens. A wrong cell sets the count back to 0 and fades every cell out, so the sequence
 * must restart from the first cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level057Field : MonoBehaviour
{
    public Level057Cell[] cells;
    public SpriteRenderer shadow;
    private int cellIndex;

    public void ActivateCell(Level057Cell cell)
    {
        if (cells[cellIndex].Equals(cell))
        {
            cellIndex++;
            if (cellIndex >= cells.Length)
            {
                AudioManager.Instance.PlaySound("Success");
                transform.DOLocalMoveY(5, 1).OnUpdate(() => 
                {
                    Color c = shadow.color;
                    // Shadow alpha falls linearly with height: 1 at y 0, 0.5 at y 2.5 and 0 at y
                    // 5.
                    c.a = (5 - transform.localPosition.y) / 5;
                    shadow.color = c;
                    
                }).SetEase(Ease.InBack).OnComplete(() =>
                {
                    GameManager.Instance.GetCurrentLevel().OpenRoom();
                });
            }
        }
        else
        {
            cellIndex = 0;
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i].Deactivate();
            }
            // After the loop, so the error sound plays once per wrong press.
            AudioManager.Instance.PlaySound("Error");
        }
    }
}
