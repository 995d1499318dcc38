/*
 * When the selected inventory cell holds targetEntity, a click plays a sound, disables the
 * collider and fades the renderer in. activated becomes true only after the 0.5 s fade ends, and
 * the power box reads that flag before opening.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level058Iso : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer renderer;
    public Entity targetEntity;
    public bool activated;

    
    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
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
        AudioManager.Instance.PlaySound("WindShort");
        GetComponent<Collider2D>().enabled = false;

        renderer.DOFade(1, 0.5f).OnComplete(() =>
        {
            activated = true;
        });

        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }
}
