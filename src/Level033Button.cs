/*
 * Forwards each click to the controller with itself, and plays a sound and advances help even
 * while the controller is locked.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level033Button : MonoBehaviour, IPointerClickHandler
{
    public Level033Controller controller;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Impulse");
        controller.PressButton(this);
        HelpManager.Instance.SwitchToNextFrame();
    }
}
