/*
 * A clickable picture that submits its id to the shared controller, which keeps clicks locked
 * while a correct picture flashes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level062Picture : MonoBehaviour, IPointerClickHandler
{
    private SpriteRenderer renderer2d;
    public int id;

    public Level062Controller controller;

    private void Start()
    {
        renderer2d = GetComponent<SpriteRenderer>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (controller.Locked())
        {
            return;
        }

        // Locking before the check keeps a correct entry locked until the fade-out finishes, while
        // a wrong one unlocks at once.
        controller.Lock();

        if (controller.EnterPicture(id))
        {
            Play();
        }
        else
        {
            controller.Unlock();
        }
    }

    public void Play()
    {
        AudioManager.Instance.PlaySound("String");
        
        // The unlock sits in the fade-out callback, about 0.4 s after the click.
        renderer2d.DOFade(1, 0.2f).OnComplete(() =>
        {
            renderer2d.DOFade(0, 0.2f).OnComplete(() =>
            {
                controller.Unlock();
            });
        });
        HelpManager.Instance.SwitchToNextFrame(0.5f);
    }
}
