/*
 * Clicking hides the closed garbage, shows the opened one, plays a creak and advances help.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level009Garbage : MonoBehaviour, IPointerClickHandler
{
    public GameObject openedGarbage;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.SetActive(false);
        openedGarbage.SetActive(true);
        AudioManager.Instance.PlaySound("Creak");
        HelpManager.Instance.SwitchToNextFrame();
    }
}
