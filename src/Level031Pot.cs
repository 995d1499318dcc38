/*
 * A pot solved in three steps using the selected inventory item. The shovel works at iteration 0,
 * the seed at 1 and water at 2. Each matching use consumes the entity and runs that step's
 * animation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level031Pot : MonoBehaviour, IPointerClickHandler
{
    public Entity seed;
    public Entity water;
    public Entity shovel;

    public int iteration;
    
    public SpriteRenderer ground;
    public SpriteRenderer plant;
    public SpriteRenderer key;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        // The null check comes first, so GetEntity is only called when an item is selected.
        if (selectedCell != null && selectedCell.GetEntity().Equals(shovel) && iteration == 0)
        {
            shovel.Use();
            AudioManager.Instance.PlaySound("Dig");
            ground.DOFade(0f, 1f).OnComplete(() =>
            {
                // iteration advances only after the 1 s dig fade, so a seed used during the fade
                // does nothing.
                iteration++;
                ground.gameObject.SetActive(false);
            });
            HelpManager.Instance.SwitchToNextFrame(1.1f);
        }
        else if (selectedCell != null && selectedCell.GetEntity().Equals(seed) && iteration == 1)
        {
            AudioManager.Instance.PlaySound("WindShort");
            seed.Use();
            // Unlike the dig, this step advances at once.
            iteration++;
            HelpManager.Instance.SwitchToNextFrame();
        }
        else if (selectedCell != null && selectedCell.GetEntity().Equals(water) && iteration == 2)
        {
            AudioManager.Instance.PlaySound("Water");
            water.Use();
            plant.gameObject.SetActive(true);
            key.gameObject.SetActive(true);
            // The key cannot be clicked while it fades in; its collider returns when the fade
            // completes.
            key.GetComponent<Collider2D>().enabled = false;
            plant.DOFade(1f, 1f);
            key.DOFade(1f, 1f).OnComplete(() =>
            {
                key.GetComponent<Collider2D>().enabled = true;
            });
            HelpManager.Instance.SwitchToNextFrame(1.1f);
        }
    }
}
