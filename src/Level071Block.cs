/*
 * A sliding block on the 6×6 grid owned by Level071Field. On press it asks the field which cells
 * other blocks occupy. It sets its drag limits to the run of free cells before and after it along
 * its axis, so the base drag cannot push it through other blocks. On release it locks all block
 * colliders, rounds its position to the nearest cell, stores the new cellID and tweens onto that
 * cell. When the tween ends, the field checks for a win and unlocks the blocks if the puzzle is
 * not solved.
 */
using DG.Tweening;
using Extra.Behaviours;
using UnityEngine;

public class Level071Block : ExtraDragBehaviour
{
    /// <summary>
    /// Number of cells the block covers along its drag direction, starting at cellID.
    /// </summary>
    public int size;
    /// <summary>
    /// Index of the block's first cell, computed as row × FIELD_HEIGHT + column. Row 0 is at the
    /// bottom.
    /// </summary>
    public int cellID;
    public Level071Field field;

    public override void OnPointerUpEvent()
    {
        field.Lock();
        // Inverse of the field's cell-to-position formula. For example, local x 0.3 gives (0.3 +
        // 1.2495) / 0.51 ≈ 3.04, which rounds to column 3.
        var xCell = Mathf.RoundToInt((transform.localPosition.x + 2.45f*Level071Field.CELL_SIZE)/Level071Field.CELL_SIZE);
        var yCell = Mathf.RoundToInt((transform.localPosition.y + 2.5f*Level071Field.CELL_SIZE)/Level071Field.CELL_SIZE);
        // Depth is -0.7 + 0.1 × row, the same value FitBlocks gives.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,
            -0.1f + (-0.6f + 0.1f*yCell));
        cellID = yCell*Level071Field.FIELD_HEIGHT + xCell;
        // Only the drag axis is snapped. The other coordinate is left as it is.
        switch (dragDirection) {
            case Direction.Vertical:
                transform.DOLocalMoveY(yCell*Level071Field.CELL_SIZE - 2.5f*Level071Field.CELL_SIZE, 0.1f).OnComplete(OnPlacingComplete);
                break;
            case Direction.Horizontal:
                transform.DOLocalMoveX(xCell*Level071Field.CELL_SIZE - 2.45f*Level071Field.CELL_SIZE, 0.1f).OnComplete(OnPlacingComplete);
                break;
        }

    }

    /// <summary>
    /// Colliders stay disabled once the puzzle is solved. Otherwise Unlock re-enables them.
    /// </summary>
    void OnPlacingComplete() {
        if (field.Check() == false) {
            field.Unlock();
        }
    }

    public override void OnDragBeginEvent() {
        AudioManager.Instance.PlaySound("WindShort");
    }

    public override void OnPointerDownEvent()
    {
        // Stops a running snap tween so it does not fight the new drag. Passing false means the
        // tween is not jumped to its end.
        DOTween.Kill(transform, false);
        var fieldMask = field.GetFieldMask(this);
        var yCell = cellID/Level071Field.FIELD_HEIGHT;
        var xCell = cellID - yCell * Level071Field.FIELD_HEIGHT;
        int count = 0;
        float start = 0, end = 0;
        switch (dragDirection) {
            case Direction.Vertical:
                count = 0;
                // Counts free cells directly below, stopping at the first occupied cell or the
                // grid edge. For example, a block in row 3 with rows 2 and 1 free and row 0 taken
                // gives count 2, so the limit is 1.02 below the current y.
                for (int i = yCell - 1; i >= 0; i--) {
                    if (fieldMask[i*Level071Field.FIELD_HEIGHT + xCell] == 0) {
                        count++;
                    }
                    else {
                        break;
                    }
                }
                start = transform.localPosition.y - Level071Field.CELL_SIZE*count;
                count = 0;
                // Upward scanning starts at the first row past the block's own span.
                for (int i = yCell + size; i < Level071Field.FIELD_HEIGHT; i++) {
                    if (fieldMask[i*Level071Field.FIELD_HEIGHT + xCell] == 0) {
                        count++;
                    }
                    else {
                        break;
                    }
                }
                end = transform.localPosition.y + Level071Field.CELL_SIZE*count;
                verticalLimits.x = start;
                verticalLimits.y = end;
                break;
            case Direction.Horizontal:
                count = 0;
                // The horizontal case mirrors the vertical one: count free cells left of the
                // block, then right of its span.
                for (int i = xCell - 1; i >= 0; i--) {
                    if (fieldMask[i + yCell*Level071Field.FIELD_HEIGHT] == 0) {
                        count++;
                    }
                    else {
                        break;
                    }
                }
                start = transform.localPosition.x - Level071Field.CELL_SIZE*count;
                count = 0;
                for (int i = xCell + size; i < Level071Field.FIELD_WIDTH; i++) {
                    if (fieldMask[i + yCell*Level071Field.FIELD_HEIGHT] == 0) {
                        count++;
                    }
                    else {
                        break;
                    }
                }
                end = transform.localPosition.x + Level071Field.CELL_SIZE*count;
                horizontalLimits.x = start;
                horizontalLimits.y = end;
                break;
        }
    }
}
