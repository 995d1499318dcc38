/*
 * A toggle tile that flips active on each click, asks the controller to check the grid, and fades
 * its sprite to match.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level030Cell : MonoBehaviour, IPointerClickHandler
{
    public bool active;
    public bool required;
    public Level030Controller controller;
    public void OnPointerClick(PointerEventData eventData)
    {
        active = !active;
        // The check reads the new state before the fade starts, so a solve can begin mid-fade.
        controller.Check();
        if(active)
            GetComponent<SpriteRenderer>().DOFade(1f, 0.2f).OnComplete(delegate{OnFadeComplete();});
        else
            GetComponent<SpriteRenderer>().DOFade(0f, 0.2f).OnComplete(delegate{OnFadeComplete();});
        AudioManager.Instance.PlaySound("Impulse");
        HelpManager.Instance.SwitchToNextFrame(0.3f);
    }

    private void OnFadeComplete()
    {
        
    }
}
