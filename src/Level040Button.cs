/*
 * The button slides through seven positions, 0 to 6, placed 0.6 units apart downward from y 1.75.
 * Each click moves it one step and wraps after 6. The controller checks once the slide ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level040Button : MonoBehaviour, IPointerClickHandler
{
    public int index;
    private float zeroY = 1.75f;
    private bool busy;
    public Level040Controller controller;

    private void Start()
    {
        // Example: index 3 puts the button at 1.75 - 1.8 = -0.05.
        base.transform.localPosition = new Vector3(base.transform.localPosition.x, this.zeroY - 0.6f * this.index, base.transform.localPosition.z);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!this.busy)
        {
            AudioManager.Instance.PlaySound("Button");
            // busy blocks clicks until the 0.4 second slide finishes, so clicks cannot stack up
            // during the slide.
            this.busy = true;
            this.index++;
            if (this.index >= 7)
            {
                this.index = 0;
            }
            base.transform.DOLocalMoveY(this.zeroY - 0.6f * this.index, 0.4f, false).OnComplete(delegate
            {
                this.busy = false;
                this.controller.Check();
            });
            HelpManager.Instance.SwitchToNextFrame(0.5f);
        }
    }
}
