/*
 * Runs an on-screen password pad. Characters are appended to the entry. Once the entry is at least
 * as long as the valid password, it is compared, the stored callback is run, and feedback is
 * shown. Show and Hide slide and scale the keyboard transform, and Hide also drops both callbacks,
 * so they must be set again before each use.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class KeyboardController : MonoBehaviour
{
    public Text passwordText;

    private string validPassword;
    private string currentPassword;

    private Action onValidPasswordEntered;
    private Action onInvalidPasswordEntered;
    
    public Transform keyboard;

    private void Start()
    {

    }

    public void SetValidPassword(string validPassword)
    {
        this.validPassword = validPassword;
    }

    public void SetOnValidPasswordEntered(Action onValidPasswordEntered)
    {
        this.onValidPasswordEntered = onValidPasswordEntered;
    }
    
    public void SetOnInvalidPasswordEntered(Action onInvalidPasswordEntered)
    {
        this.onInvalidPasswordEntered = onInvalidPasswordEntered;
    }

    public void Show()
    {
        passwordText.text = string.Empty;
        keyboard.DOLocalMoveX(0.0f, 1.0f);
        keyboard.DOScale(1.0f, 1.0f);
        
        AudioManager.Instance.PlaySound("WindShort");
    }
    
    public void Hide()
    {
        currentPassword = string.Empty;
        passwordText.text = string.Empty;
        onValidPasswordEntered = null;
        onInvalidPasswordEntered = null;
        
        // Moves the keyboard to local x -5 and half size over one second; Show reverses this to x
        // 0 and full size.
        keyboard.DOLocalMoveX(-5.0f, 1.0f);
        keyboard.DOScale(0.5f, 1.0f);
    }
    
    /// <summary>
    /// The "c" key clears the entry and "x" closes the keyboard; every other string is appended.
    /// </summary>
    public void EnterChar(string character)
    {
        AudioManager.Instance.PlaySound("KeyboardButton");
        
        if(character.Equals("c"))
        {
            currentPassword = string.Empty;
            passwordText.text = string.Empty;
            return;
        }

        if (character.Equals("x"))
        {
            Hide();
            return;
        }
        
        currentPassword += character;
        passwordText.text = currentPassword;

        // Checked once the length is reached. For valid "1234", typing 1, 2, 3, 5 gives "1235",
        // which reports an error and resets the entry.
        if (currentPassword.Length >= validPassword.Length)
        {
            if (currentPassword.Equals(validPassword))
            {
                onValidPasswordEntered?.Invoke();
                // The result word stays on screen until the next key replaces it with the new
                // entry.
                passwordText.text = "SUCCESS";
                AudioManager.Instance.PlaySound("Success");
            }
            else
            {
                onInvalidPasswordEntered?.Invoke();
                passwordText.text = "ERROR";
                AudioManager.Instance.PlaySound("Error");
            }

            currentPassword = string.Empty;
        }
    }
}
