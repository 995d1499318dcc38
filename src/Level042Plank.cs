/*
 * Each click moves the plank to its next value, wrapping to the first after the last, and slides
 * the selector to that value's marker. GetValue gives the current value to the button's formula.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level042Plank : MonoBehaviour, IPointerClickHandler
{
    [System.Serializable]
    public struct Value
    {
        public int val;
        public Transform position;
    }
    public Value[] values;
    public int currentValueIndex;
    public Transform selector;

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Button");
        this.currentValueIndex++;
        // values must not be empty.
        if (this.currentValueIndex == this.values.Length)
        {
            this.currentValueIndex = 0;
        }
        // The selector stops 0.02 units left of the marker's local x.
        this.selector.DOLocalMoveX(this.values[this.currentValueIndex].position.localPosition.x - 0.02f, 0.5f);
        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }

    public int GetValue()
    {
        return this.values[this.currentValueIndex].val;
    }
}
