/*
 * Clicking plays a creak, hides this object, shows closedBox in its place and advances the help
 * frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level021Box : MonoBehaviour, IPointerClickHandler
{
    public GameObject closedBox;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Creak");
        gameObject.SetActive(false);
        closedBox.SetActive(true);
        HelpManager.Instance.SwitchToNextFrame();
    }
}
