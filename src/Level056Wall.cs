/*
 * The first click, while the wire is inactive, shows the wire and fades the tip in. Later clicks
 * do nothing because the wire is then active.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level056Wall : MonoBehaviour, IPointerClickHandler
{
    public GameObject wire;
    public Level056Tip tip;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!wire.activeSelf)
        {
            AudioManager.Instance.PlaySound("Button");
            wire.SetActive(true);
            tip.Activate();
            HelpManager.Instance.SwitchToNextFrame();
        }
    }
}
