/*
 * One-shot click that disables its own collider, shows field and scales it to 1 over 0.5 s, with a
 * sound and a help frame after 0.6 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level030Pult : MonoBehaviour, IPointerClickHandler
{
    public Transform field;

    public void OnPointerClick(PointerEventData eventData)
    {
        GetComponent<Collider2D>().enabled = false;
        field.gameObject.SetActive(true);
        field.DOScale(1f, 0.5f);
        AudioManager.Instance.PlaySound("Wind");
        HelpManager.Instance.SwitchToNextFrame(0.6f);
    }
}
