/*
 * Clicking the printer shows the opened printer once and then disables the printer's own collider;
 * the monitor animation is what enables that collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level065Printer : MonoBehaviour, IPointerClickHandler {
    public GameObject openedPrinter;

    public void OnPointerClick(PointerEventData eventData) {
        GetComponent<Collider2D>().enabled = false;
        openedPrinter.SetActive(true);
        AudioManager.Instance.PlaySound("Button");
        HelpManager.Instance.SwitchToNextFrame();
    }
}
