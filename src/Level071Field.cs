/*
 * Owns the sliding-block grid. It places blocks from their cellIDs at start, builds an occupancy
 * mask on request, turns all block colliders on or off, and tests for the win. The mask is one
 * shared array rewritten by each GetFieldMask call, holding 1 for every cell covered by a block
 * other than the excluded one. Blocks call Lock on release and Unlock after a move that did not
 * win. Check counts the golden block reaching cell 16 as solved: it fades the shadow, slides the
 * field up and opens the level's room.
 */
using DG.Tweening;
using UnityEngine;

public class Level071Field : MonoBehaviour
{
    public Level071Block[] blocks;
    public Level071Block goldenBlock;
    public Collider2D[] blocksColliders;
    public static readonly int FIELD_WIDTH = 6;
    public static readonly int FIELD_HEIGHT = 6;
    public static readonly float CELL_SIZE = 0.51f;
    public SpriteRenderer shadowRenderer;
    /// <summary>
    /// Cell i is at row i / FIELD_HEIGHT and column i - row × FIELD_HEIGHT. Both dimensions are 6,
    /// so FIELD_HEIGHT also works as the row stride.
    /// </summary>
    private int[] _fieldMask = new int[FIELD_WIDTH*FIELD_HEIGHT];


    void Start() {
        FitBlocks();
    }

    /// <summary>
    /// Returns the shared array itself, so its contents hold only until the next call.
    /// </summary>
    public int[] GetFieldMask(Level071Block exclude) {
        PerformFieldMask(exclude);
        return _fieldMask;
    }

    private void FitBlocks() {
        for (int i = 0; i < blocks.Length; i++) {
            int yCell = blocks[i].cellID/FIELD_HEIGHT;
            int xCell = blocks[i].cellID - yCell*FIELD_HEIGHT;
            // Column x maps to x × CELL_SIZE - 2.45 × CELL_SIZE, and row y to the same with 2.5.
            // For example, cellID 8 is column 2, row 1, giving local (-0.2295, -0.765, -0.6).
            blocks[i].transform.localPosition = new Vector3(xCell*CELL_SIZE - 2.45f*CELL_SIZE, yCell*CELL_SIZE - 2.5f*CELL_SIZE, -0.1f + (-0.6f + 0.1f*yCell));
        }
    }

    public void PerformFieldMask(Level071Block exclude) {
        for (int i = 0; i < _fieldMask.Length; i++) {
            _fieldMask[i] = 0;
        }
        for (int i = 0; i < blocks.Length; i++) {
            if (exclude != null) {
                if (exclude.Equals(blocks[i])) {
                    continue;
                }
            }
            // Marks cells from cellID along the block's axis. A horizontal size-2 block at 8 fills
            // cells 8 and 9; a vertical one fills 8 and 14. Indices are not range-checked, so
            // every block must fit inside the grid.
            _fieldMask[blocks[i].cellID] = 1;
            switch (blocks[i].dragDirection) {
                case Extra.Behaviours.ExtraDragBehaviour.Direction.Horizontal:
                    for (int j = 0; j < blocks[i].size; j++) {
                        _fieldMask[blocks[i].cellID + j] = 1;
                    }
                    break;
                case Extra.Behaviours.ExtraDragBehaviour.Direction.Vertical:
                    for (int j = 0; j < blocks[i].size; j++) {
                        _fieldMask[blocks[i].cellID + j*FIELD_HEIGHT] = 1;
                    }
                    break;
            }
        }
    }

    public void Lock() {
        for (int i = 0; i < blocksColliders.Length; i++) {
            blocksColliders[i].enabled = false;
        }
    }

    public void Unlock()
    {
        for (int i = 0; i < blocksColliders.Length; i++)
        {
            blocksColliders[i].enabled = true;
        }
        // Each unlock also advances the help frame.
        HelpManager.Instance.SwitchToNextFrame();
    }

    public bool Check() {
        // Cell 16 is row 2, column 4 under the index formula.
        if (goldenBlock.cellID == 16) {
            shadowRenderer.DOFade(0, 2).SetEase(Ease.InBack).OnComplete(() => { shadowRenderer.gameObject.SetActive(false); });
            AudioManager.Instance.PlaySound("Success");
            AudioManager.Instance.PlaySound("Wind");
            transform.DOLocalMoveY(10, 2).SetEase(Ease.InBack).OnComplete(() => { GameManager.Instance.GetCurrentLevel().OpenRoom(); });
            HelpManager.Instance.SwitchToNextFrame();
            return true;
        }
        return false;
    }

    void OnDrawGizmosSelected() {
        // Runs in the editor too, so selecting the field snaps blocks to their cellIDs.
        FitBlocks();
        Gizmos.color = Color.red;
        for (int i = 0; i < FIELD_HEIGHT; i++) {
            for (int j = 0; j < FIELD_WIDTH; j++) {
                Gizmos.DrawWireCube(transform.position + new Vector3(j*CELL_SIZE - 2.45f*CELL_SIZE, i*CELL_SIZE - 2.5f*CELL_SIZE, 0), new Vector3(CELL_SIZE, CELL_SIZE, 0));
            }
        }
    }
}
