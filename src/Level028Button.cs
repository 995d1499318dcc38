/*
 * A letter button that flips on click: it shrinks, shows its first child, then grows back with an
 * elastic ease after 0.25 s. After that it sends key to the controller. FlipBack hides the content
 * the same way and clears flipped only when done.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level028Button : MonoBehaviour, IPointerClickHandler
{
    public string key;
    public bool flipped;
    public Level028Controller controller;

    private GameObject content;

    private void Start()
    {
        // The content is always taken from the first child.
        content = transform.GetChild(0).gameObject;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!flipped)
        {
            // Blocks further clicks until FlipBack has finished.
            flipped = true;
            AudioManager.Instance.PlaySound("Button");
            transform.DOScale(0.1f, 0.2f).OnComplete(() => { content.SetActive(true); });
            transform.DOScale(1f, 0.2f).SetEase(Ease.OutElastic).SetDelay(0.25f).OnComplete(() => { controller.EnterKey(key); });
            HelpManager.Instance.SwitchToNextFrame(0.5f);
        }
    }

    public void FlipBack()
    {
        transform.DOScale(0.1f, 0.2f).OnComplete(() => { content.SetActive(false); });
        transform.DOScale(1f, 0.2f).SetEase(Ease.OutElastic).SetDelay(0.25f).OnComplete(() => { flipped = false; });
    }
}
