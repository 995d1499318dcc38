/*
 * Forwards a click to the keyboard controller as this button's character.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KeyboardButton : MonoBehaviour, IPointerClickHandler
{
    public string character;
    public KeyboardController controller;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        controller.EnterChar(character);
    }
}
