/*
 * A cell that fades in over 0.3 s when clicked and then reports itself to the field, which checks
 * the press order. Its collider stays off after activation. Deactivate fades the cell out and
 * enables the collider only once the cell is invisible again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level057Cell : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer renderer;
    public Collider2D collider;
    public Level057Field fieldController;

    public void OnPointerClick(PointerEventData eventData)
    {
        Activate();
    }

    public void Activate()
    {
        collider.enabled = false;
        AudioManager.Instance.PlaySound("Button");
        renderer.DOFade(1, 0.3f).OnComplete(() =>
        {
            fieldController.ActivateCell(this);
        });

        HelpManager.Instance.SwitchToNextFrame(0.4f);
    }

    public void Deactivate()
    {
        collider.enabled = false;
        renderer.DOFade(0, 0.3f).OnComplete(() =>
        {
            collider.enabled = true;
        });
    }
}
