/*
 * A click opens the box only when both isos report activated. Until then clicks do nothing.
 * Opening shows openedBox and disables this collider, so it happens once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level058PowerBox : MonoBehaviour, IPointerClickHandler
{
    public Level058Iso isoLeft;
    public Level058Iso isoRight;
    public GameObject openedBox;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        if(isoLeft.activated && isoRight.activated)
        {
            AudioManager.Instance.PlaySound("Creak");
            openedBox.SetActive(true);
            GetComponent<Collider2D>().enabled = false;
            HelpManager.Instance.SwitchToNextFrame();
        }
    }
}
