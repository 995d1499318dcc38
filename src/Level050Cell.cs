/*
 * A tile of a rotate-and-swap puzzle. rotationIndex counts quarter turns. The controller rotates a
 * tile on a repeated click, or swaps sprite and rotation with another tile. A tile is solved only
 * when upright with its required sprite. Scale tweens mark selection and release the controller's
 * lock when they end.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level050Cell : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Ranges from 0 to 3; the angle is rotationIndex * 90, so 2 means 180 degrees.
    /// </summary>
    public int rotationIndex;
    public Sprite requiredSprite;
    public SpriteRenderer renderer2d;
    public Level050Controller controller;

    void Start()
    {
        renderer2d = GetComponent<SpriteRenderer>();

        transform.eulerAngles = new Vector3(0, 0, rotationIndex * 90);
    }

    public void Rotate()
    {
        AudioManager.Instance.PlaySound("Rotate");

        // Wraps from 3 to 0, so four rotations bring the tile back upright.
        if(++rotationIndex == 4) { rotationIndex = 0; }

        transform.DOLocalRotate(new Vector3(0, 0, 90 * rotationIndex), 0.5f);
    }

    public void Flip(Level050Cell targetCell)
    {
        AudioManager.Instance.PlaySound("Flip");

        // The selected tile is already at 0.7, so both tiles are small when the swap happens.
        targetCell.transform.DOScale(0.7f, 0.3f).OnComplete(() =>
        {
            Sprite tempSprite = renderer2d.sprite;
            renderer2d.sprite = targetCell.renderer2d.sprite;
            targetCell.renderer2d.sprite = tempSprite;

            int tempRotationIndex = rotationIndex;
            rotationIndex = targetCell.rotationIndex;
            targetCell.rotationIndex = tempRotationIndex;

            // Angles are set directly, with no tween, so the swap looks instant while the tiles
            // are shrunk.
            transform.eulerAngles = new Vector3(0 , 0, rotationIndex * 90);
            targetCell.transform.eulerAngles = new Vector3(0, 0, targetCell.rotationIndex * 90);

            // Both Deselects clear the lock, but only this tile's checks the puzzle, so it is
            // checked once per swap.
            targetCell.Deselect(false);
            Deselect();
        });
    }

    public void Select()
    {
        transform.DOScale(0.7f, 0.3f).OnComplete(() =>
        {
            controller.locked = false;
        });
    }

    public void Deselect(bool check = true)
    {
        transform.DOScale(1, 0.7f).OnComplete(() =>
        {
            // Check runs before the lock is cleared, so no click lands between the check and the
            // unlock.
            if (check) controller.Check();
            controller.locked = false;
        });
    }

    public bool Valid()
    {
        // Only rotation 0 qualifies, so the right sprite turned 90 degrees still fails.
        if(rotationIndex == 0 && renderer2d.sprite.Equals(requiredSprite))
        {
            return true;
        }

        return false;
    }

    public void OnPointerClick (PointerEventData eventData)
    {
        controller.SelectCell(this);
    }
}
