/*
 * Sends its symbol to the password controller and advances help on every click, right or wrong.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level063Button : MonoBehaviour, IPointerClickHandler
{
    public string symb;

    public Level063Controller controller;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        controller.EnterPassword(symb);
        HelpManager.Instance.SwitchToNextFrame();
    }
}
