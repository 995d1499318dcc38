/*
 * Pressing shows the down sprite. Releasing computes p0 + p1 - p2 * p3 from the four planks'
 * values and activates every result whose requiredValue equals it. Results stay activated across
 * presses.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level042Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Sprite spriteNormal;
    public Sprite spriteDown;
    public Level042Result[] results;
    public Transform[] removable;

    public Level042Plank[] planks;

    public void OnPointerDown(PointerEventData eventData)
    {
        base.GetComponent<SpriteRenderer>().sprite = this.spriteDown;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        HelpManager.Instance.SwitchToNextFrame(0.5f);
        AudioManager.Instance.PlaySound("Button");
        base.GetComponent<SpriteRenderer>().sprite = this.spriteNormal;
        // Multiplication binds first. Example: values 3, 2, 1 and 4 give 3 + 2 - 4 = 1.
        int value = this.planks[0].GetValue() + this.planks[1].GetValue() - this.planks[2].GetValue() * this.planks[3].GetValue();
        for (int i = 0; i < this.results.Length; i++)
        {
            // Several results with the same requiredValue all activate from one press.
            if (this.results[i].requiredValue.Equals(value))
            {
                this.results[i].Activate();
            }
        }

        for (int i = 0; i < this.results.Length; i++)
        {
            // If any result is still inactive, the release ends here.
            if (!this.results[i].activated)
            {
                return;
            }
        }
        // The button is disabled once solved. Each removable part rises 5 units while the room
        // opens, without waiting for the tween.
        enabled = false;
        for (int i = 0; i < this.removable.Length; i++)
        {
            this.removable[i].DOLocalMoveY(this.removable[i].localPosition.y + 5f, 1f, false).SetEase(Ease.InOutExpo);
        }
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
