/*
 * Using the matching item on a light plays the shared welding animation there, waits, fades the
 * light in and marks it activated. The controller's lock keeps other lights from firing until this
 * one finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level053Light : MonoBehaviour, IPointerClickHandler
{
    public Animator autogenAnimator;
    public SpriteRenderer renderer;
    public Collider2D collider;
    private bool activated;

    public Level053Controller controller;

    public Entity targetEntity;

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell selectedCell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if (selectedCell != null && selectedCell.GetEntity().Equals(targetEntity) && !controller.IsLocked())
        {
            controller.Lock();

            collider.enabled = false;

            // A single animator is moved to whichever light fires.
            autogenAnimator.gameObject.transform.position = transform.position;

            autogenAnimator.SetTrigger("Fire");

            StartCoroutine(OnFiring());

            HelpManager.Instance.SwitchToNextFrame(2.6f);
        }
    }

    IEnumerator OnFiring()
    {
        // The sound starts 0.7 s in and the fade 2 s in, ending about 2.5 s after the click, just
        // before the 2.6 s help frame.
        yield return new WaitForSeconds(0.7f);

        AudioManager.Instance.PlaySound("WeldingTool");

        yield return new WaitForSeconds(1.3f);

        renderer.DOFade(1, 0.5f)
            .OnComplete(() => {

                activated = true;

                // Checks before unlocking, so the last light enables the lattice before another
                // light can fire.
                controller.CheckPuzzle();

                controller.Unlock();
            });
    }

    public bool IsValid()
    {
        return activated;
    }

    public void Hide()
    {
        renderer.DOFade(0, 0.5f);
    }
}
