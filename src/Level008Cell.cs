/*
 * A level 8 cell. When the button is unlocked, a click locks it, flashes the cell, and after the
 * flash ends, unlocks and reports this cell's id.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level008Cell : MonoBehaviour, IPointerClickHandler
{
    public Level008Button button;
    public int id;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!button.locked)
        {
            button.Lock();
            AudioManager.Instance.PlaySound("Impulse");
            GetComponent<SpriteRenderer>().DOFade(1.0f, 0.1f);
            // The flash lasts about 0.3 seconds, and EnterValue runs only when it completes.
            GetComponent<SpriteRenderer>().DOFade(0.0f, 0.1f).SetDelay(0.2f).OnComplete(
                () =>
                {
                    button.Unlock();
                    button.EnterValue(id);
                });
            // Help advances right away on the click, before the value is checked.
            HelpManager.Instance.SwitchToNextFrame();
        }
    }
}
