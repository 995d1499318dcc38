/*
 * Runs a 5×5 swap puzzle whose cells are this object's children in row-major order. SelectCell
 * stores the first picked cell and, on the second pick, swaps the two ball sprites and calls
 * Check. Check marks each cell whose sprite is unique in its row and column with half opacity and
 * its ok marker. When all 25 cells are unique, the grid shrinks away and the room opens.
 */
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class Level020Controller : MonoBehaviour
{
    /// <summary>
    /// Filled from the children in child order; Check reads indices 0 to 24, so at least 25
    /// children with Level020Cell are needed.
    /// </summary>
    private Level020Cell[] cells;
    private Level020Cell selectedCell;

    // Start is called before the first frame update
    void Start()
    {
        cells = new Level020Cell[transform.childCount];
        for(int i = 0; i < transform.childCount; i++)
            cells[i] = transform.GetChild(i).gameObject.GetComponent<Level020Cell>();
    }

    public void SelectCell(Level020Cell cell)
    {
        if (selectedCell == null)
        {
            selectedCell = cell;
        }
        else
        {
            AudioManager.Instance.PlaySound("WindShort");
            // Only the sprites move; the cells stay in place. The selection is then cleared so the
            // next pick starts a new pair.
            Sprite tmp = selectedCell.ball.sprite;
            selectedCell.ball.sprite = cell.ball.sprite;
            cell.ball.sprite = tmp;
            selectedCell.Deselect();
            cell.Deselect();
            selectedCell = null;
            Check();
        }
    }

    public Level020Cell GetCellByMatrixCoordinates(int x, int y)
    {
        // Row-major with width 5: x=2, y=3 gives 3*5+2 = 17.
        return cells[y * 5 + x];
    }

    public void Check()
    {
        int counter = 0;

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                Level020Cell cell = GetCellByMatrixCoordinates(j, i);
                // The cell matches itself once in the row loop and once in the column loop, so the
                // count is at least 2. Above 2 means another ball with the same sprite in its row
                // or column.
                int sameColorCount = 0;

                for (int t = 0; t < 5; t++)
                {
                    if (cell.ball.sprite.Equals(GetCellByMatrixCoordinates(t, i).ball.sprite))
                        sameColorCount++;
                    if (cell.ball.sprite.Equals(GetCellByMatrixCoordinates(j, t).ball.sprite))
                        sameColorCount++;
                }

                if (sameColorCount > 2)
                {
                    cell.ball.DOFade(1f, 0.5f);
                    cell.ok.SetActive(false);
                }
                else
                {
                    cell.ball.DOFade(0.5f, 0.5f);
                    cell.ok.SetActive(true);
                    counter++;
                }
            }
        }

        // counter reaches 25 only when no cell has a duplicate.
        if (counter >= 25)
        {
            AudioManager.Instance.PlaySound("Success");
            transform.DOScale(0f, 1f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                GameManager.Instance.GetCurrentLevel().OpenRoom();
            });
        }
    }
}
