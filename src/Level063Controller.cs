using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Builds the entered code one symbol at a time and checks it as a prefix after each entry.
/// </summary>
public class Level063Controller : MonoBehaviour
{
    public string validPassword;

    private string _currentPassword;
    
    public void EnterPassword(string symb)
    {
        if (_currentPassword == validPassword) return;
        _currentPassword += symb;

        // The prefix check runs only while the input is not yet complete, and no input is taken
        // once it is right, so Substring never exceeds the valid length.
        if (_currentPassword.Length == validPassword.Length && _currentPassword.Equals(validPassword))
        {
            AudioManager.Instance.PlaySound("Success");
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        }
        else if (!validPassword.Substring(0, _currentPassword.Length).Equals(_currentPassword))
        {
            // Any wrong symbol clears the whole entry.
            _currentPassword = string.Empty;
            AudioManager.Instance.PlaySound("Error");
        }
        else
        {
            AudioManager.Instance.PlaySound("Button");
        }
        
    }
}
