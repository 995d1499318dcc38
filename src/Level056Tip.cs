/*
 * Cycles the tip through its sprites each time the target inventory entity is used on it. A use
 * disables the collider and fades the tip out. It then steps to the next sprite and fades back in
 * through Activate, which re-enables the collider once visible.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level056Tip : MonoBehaviour, IPointerClickHandler
{
    public Sprite[] sprites;
    public SpriteRenderer renderer;
    public Collider2D collider;
    public Entity targetEntity;

    private int _currentIndex;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        // Acts only when an inventory cell is selected and it holds targetEntity.
        if (cell != null && cell.GetEntity().Equals(targetEntity))
        {
            UseEntity();
        }
    }

    public void UseEntity()
    {
        OnEntityUsed();
    }

    public void OnEntityUsed()
    {
        collider.enabled = false;
        AudioManager.Instance.PlaySound("Pip");
        renderer.DOFade(0, 0.5f).OnComplete(() =>
        {
            _currentIndex++;

            // Wraps past the end. With three sprites, index 2 goes to 3 and is reset to 0.
            if (_currentIndex >= sprites.Length)
            {
                _currentIndex = 0;
            }

            renderer.sprite = sprites[_currentIndex];

            Activate();
        });

        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }

    public void Activate()
    {
        renderer.DOFade(1, 0.5f).OnComplete(() =>
        {
            collider.enabled = true;
        });
    }
}
