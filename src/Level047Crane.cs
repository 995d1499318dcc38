/*
 * Clicks advance the crane through three stages. First, the matching selected item attaches it.
 * Next, water runs for about three seconds. Finally, the crane swaps itself for the water box
 * entity, which is then pushed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level047Crane : MonoBehaviour, IPointerClickHandler
{
    public bool placed;
    public bool filled;
    public Entity targetEntity;
    public Entity boxWater;

    public SpriteRenderer water;

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if(selectedCell != null && selectedCell.GetEntity().Equals(targetEntity) && !placed)
        {
            AudioManager.Instance.PlaySound("Wind");

            targetEntity.Use();

            GetComponent<SpriteRenderer>().DOFade(1, 0.5f)
                .OnComplete(() =>
                {
                    // Set only when the 0.5 s fade ends, so clicks during the fade fall through
                    // every branch.
                    placed = true;
                });

            HelpManager.Instance.SwitchToNextFrame(0.6f);
        } else if (placed && !filled)
        {
            // The collider stays off for the whole water animation: 0.5 s in, a 2 s delay, then
            // 0.5 s out.
            GetComponent<Collider2D>().enabled = false;

            AudioManager.Instance.PlaySound("Water");

            Sequence s = DOTween.Sequence();

            s.Append(water.DOFade(1, 0.5f));
            // OnComplete is attached to the whole sequence, so filled is set after about 3 s.
            s.Append(water.DOFade(0, 0.5f).SetDelay(2f)).OnComplete(() =>
            {
                GetComponent<Collider2D>().enabled = true;

                filled = true;
            });

            HelpManager.Instance.SwitchToNextFrame(2.6f);
        } else if(placed && filled)
        {
            // The entity is moved onto the crane's spot before Push.
            boxWater.transform.position = transform.position;

            gameObject.SetActive(false);

            boxWater.Push();
        }
    }
}
