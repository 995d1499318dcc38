/*
 * Holding the button sets the controller's active flag, which builds up spin power, and shows the
 * pressed visual. Releasing the button clears the flag and restores the normal visual.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level036Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject normal;
    public GameObject down;
    public Level036Controller controller;

    public void OnPointerDown(PointerEventData eventData)
    {
        this.controller.active = true;
        this.normal.SetActive(false);
        this.down.SetActive(true);
        AudioManager.Instance.PlaySound("Button");
    }

    /// <summary>
    /// Level036Controller also calls this with a null event to force a release.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        this.controller.active = false;
        this.normal.SetActive(true);
        this.down.SetActive(false);
        AudioManager.Instance.PlaySound("Button");
    }
}
