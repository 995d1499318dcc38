/*
 * A memory card. A click squashes it to 0.1 width, shows its content, then widens it after 0.25 s
 * and reports it to the controller. FlipBack runs the same animation in reverse.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level026Cell : MonoBehaviour, IPointerClickHandler
{
    public bool flipped;
    public GameObject content;
    public Level026Controller controller;

    private void Start()
    {
        content = transform.GetChild(0).gameObject;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!flipped)
        {
            // Set before the animation so repeated clicks during the flip are ignored.
            flipped = true;
            AudioManager.Instance.PlaySound("WindShort");
            transform.DOScaleX(0.1f, 0.2f).OnComplete(() => { content.SetActive(true); });
            transform.DOScaleX(1f, 0.2f).SetDelay(0.25f).OnComplete(() => { controller.OpenCell(this); });
            HelpManager.Instance.SwitchToNextFrame(0.5f);
        }
    }

    public void FlipBack()
    {
        transform.DOScaleX(0.1f, 0.2f).OnComplete(() => { content.SetActive(false); });
        // flipped is cleared only after the reverse flip ends, so the card cannot be reopened
        // mid-animation.
        transform.DOScaleX(1f, 0.2f).SetDelay(0.25f).OnComplete(() => { flipped = false; });
    }

    public void Open()
    {
        // A disabled collider marks the card as matched; the controller's solve check counts on
        // this.
        GetComponent<Collider2D>().enabled = false;
    }
}
