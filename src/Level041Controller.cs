/*
 * The wire puzzle runs on a 6 by 4 grid built from the first 24 children in row-major order. After
 * any turn, all contacts are hidden and the connected path is walked from two fixed entry points.
 * Every reached cell with an open top lights its contact. If every contact is lit, a sound plays,
 * the grid shrinks and the room opens; otherwise the visit marks are cleared.
 */
using DG.Tweening;
using UnityEngine;

public class Level041Controller : MonoBehaviour
{
    public Level041Cell[] cells;
    public const int COLUMNS = 4;
    public const int ROWS = 6;
    public GameObject[] contacts;
    public AudioClip successSound;

    private void Start()
    {
        // Child i becomes row i / 4, column i % 4. For example, child 7 is row 1, column 3.
        this.cells = new Level041Cell[24];
        for (int i = 0; i < 24; i++)
        {
            this.cells[i] = base.transform.GetChild(i).GetComponent<Level041Cell>();
        }
    }

    public void ShowMinigame()
    {
        base.transform.DOScale(1f, 1f);
    }

    public void CheckPuzzle()
    {
        for (int i = 0; i < this.contacts.Length; i++)
        {
            this.contacts[i].SetActive(false);
        }
        // Each entry point is entered through its stated side: the cell at row 0, column 2 needs
        // its right side open, and the cell at row 1, column 3 needs its top.
        this.CheckCellByDirection(0, 2, Level041Cell.RIGHT);
        this.CheckCellByDirection(1, 3, Level041Cell.TOP);
        for (int i = 0; i < this.contacts.Length; i++)
        {
            if (!this.contacts[i].activeSelf)
            {
                this.Reset();
                return;
            }
        }
        AudioManager.Instance.PlaySound("Electricity");
        base.transform.DOScale(0f, 1f).OnComplete(delegate
        {
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        });
    }

    public void Reset()
    {
        for (int i = 0; i < this.cells.Length; i++)
        {
            this.cells[i].Reset();
        }
    }

    private void CheckCellByDirection(int row, int column, int direction)
    {
        if (row >= 0)
        {
            if (row < ROWS)
            {
                if (column >= 0)
                {
                    if (column < COLUMNS)
                    {
                        // The cell needs an open side facing where the walk came from. A side that
                        // is already used stops the walk, which also stops loops from recursing
                        // forever.
                        if (this.cells[row * COLUMNS + column].sides[direction])
                        {
                            if (!this.cells[row * COLUMNS + column].sidesUsage[direction])
                            {
                                this.cells[row * COLUMNS + column].sidesUsage[direction] = true;
                                if (this.cells[row * COLUMNS + column].contact != null && this.cells[row * COLUMNS + column].sides[Level041Cell.TOP])
                                {
                                    this.cells[row * COLUMNS + column].contact.SetActive(true);
                                }
                                // The walk continues through every other open side and asks the
                                // neighbour for the opposite side. Going up checks the bottom of
                                // the cell above.
                                if (direction != Level041Cell.TOP && this.cells[row * COLUMNS + column].sides[Level041Cell.TOP])
                                {
                                    this.CheckCellByDirection(row - 1, column, Level041Cell.BOTTOM);
                                }
                                if (direction != Level041Cell.RIGHT && this.cells[row * COLUMNS + column].sides[Level041Cell.RIGHT])
                                {
                                    this.CheckCellByDirection(row, column + 1, Level041Cell.LEFT);
                                }
                                if (direction != Level041Cell.BOTTOM && this.cells[row * COLUMNS + column].sides[Level041Cell.BOTTOM])
                                {
                                    this.CheckCellByDirection(row + 1, column, Level041Cell.TOP);
                                }
                                if (direction != Level041Cell.LEFT && this.cells[row * COLUMNS + column].sides[Level041Cell.LEFT])
                                {
                                    this.CheckCellByDirection(row, column - 1, Level041Cell.RIGHT);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
