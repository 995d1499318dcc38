/*
 * Clicks do nothing until the fridge is placed. After that, the clock spins two full turns over
 * four seconds and turns off the fridge behaviour. When the spin ends, it enables the ice
 * behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level047Clock : MonoBehaviour, IPointerClickHandler
{
    public Level047Fridge fridge;
    public Level047FridgeIce fridgeIce;

    public void OnPointerClick (PointerEventData eventData)
    {
        if (fridge.placed)
        {
            AudioManager.Instance.PlaySound("Time");

            GetComponent<Collider2D>().enabled = false;

            transform.DOLocalRotate(new Vector3(0,0,720), 4f, RotateMode.LocalAxisAdd)
                .SetEase(Ease.InOutExpo)
                .OnComplete(() => {

                    AudioManager.Instance.PlaySound("Breathing");

                    fridgeIce.enabled = true;
                });

            fridge.enabled = false;

            // Timed to fire just after the 4 s spin ends.
            HelpManager.Instance.SwitchToNextFrame(4.1f);
        }
    }
}
