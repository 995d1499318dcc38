/*
 * A click disables the key's collider and drops it to local y -2.219 over 0.7 s. When the drop
 * lands, it plays a sound and enables the cleaner. The help frame switches at 0.8 s, after the
 * drop.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level029Key : MonoBehaviour, IPointerClickHandler
{
    public Level029Cleaner cleaner;

    public void OnPointerClick(PointerEventData eventData)
    {
        GetComponent<Collider2D>().enabled = false;
        AudioManager.Instance.PlaySound("WindShort");
        transform.DOLocalMoveY(-2.219f, 0.7f).SetEase(Ease.InOutExpo).OnComplete(() =>
        {
            AudioManager.Instance.PlaySound("DropKey");
            cleaner.enabled = true;
        });
        HelpManager.Instance.SwitchToNextFrame(0.8f);
    }
}
