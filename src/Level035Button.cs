/*
 * Each click moves the button to the next sprite in the controller's colors and wraps to the
 * first. Then the controller checks whether every button shows its required color.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level035Button : MonoBehaviour, IPointerClickHandler
{
    public int index;
    public int requiredIndex;
    public Level035Controller controller;
    public SpriteRenderer color;

    private void Start()
    {
        // The index set in the scene picks the first sprite shown, so it must lie inside colors.
        this.color.sprite = this.controller.colors[this.index];
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        this.index++;
        // Example with three colors: index 2 becomes 3, which is not below Length, so it wraps to
        // 0.
        if (this.index >= this.controller.colors.Length)
        {
            this.index = 0;
        }
        this.color.sprite = this.controller.colors[this.index];
        this.controller.Check();
        AudioManager.Instance.PlaySound("Button");
        HelpManager.Instance.SwitchToNextFrame(0.5f);
    }
}
