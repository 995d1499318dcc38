/*
 * Connects one level object to the shared keyboard found by name. Before showing the keyboard, it
 * installs this object's password and success callback. On success it sends a message, named in
 * the inspector, to a chosen component's GameObject.
 */
using UnityEngine;

public class LevelKeyboardController : MonoBehaviour
{
    public string validPassword;
    public string onValidPasswordEntered;
    public Component onValidPasswordEnteredComponent;
    
    private System.Action onValidPasswordEnteredAction;
    private KeyboardController controller;

    private void Start()
    {
        // Found in Start, so ShowKeyboard must not run before Start.
        controller = GameObject.Find("KeyboardWrapper").GetComponent<KeyboardController>();

        onValidPasswordEnteredAction = OnValidPasswordEntered;
    }

    public void ShowKeyboard()
    {
        // Needed on every show, since KeyboardController.Hide clears its callbacks.
        controller.SetOnValidPasswordEntered(onValidPasswordEnteredAction);
        controller.SetValidPassword(validPassword);
        
        controller.Show();
    }

    public void HideKeyboard()
    {
        controller.Hide();
    }

    private void OnValidPasswordEntered()
    {
        if (onValidPasswordEnteredComponent != null && onValidPasswordEntered != null)
        {
            // SendMessage calls the method with that name on every script attached to the
            // component's GameObject.
            onValidPasswordEnteredComponent.SendMessage(onValidPasswordEntered);
        }
    }
}
