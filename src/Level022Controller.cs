/*
 * Appends each key to currentPassword and checks it against validPassword. A full-length match
 * opens the room and sets complete, which makes later keys be ignored.
 */
using UnityEngine;

public class Level022Controller : MonoBehaviour
{
    public string validPassword;
    public string currentPassword;
    public bool complete = false;

    public void EnterPasswordKey(string key)
    {
        if (!complete)
        {
            currentPassword += key;
            
            // At full length the whole string decides. A mismatch plays an error, clears the entry
            // and shakes the level.
            if (currentPassword.Length.Equals(validPassword.Length))
            {
                if (currentPassword.Equals(validPassword))
                {
                    GameManager.Instance.GetCurrentLevel().OpenRoom();
                    complete = true;
                }
                else
                {
                    AudioManager.Instance.PlaySound("Error");
                    currentPassword = string.Empty;
                    GameManager.Instance.GetCurrentLevel().Shake(.5f, 0.5f);
                }
            }
            else if (!validPassword.Substring(0, currentPassword.Length).Equals(currentPassword))
            {
                // A wrong prefix is rejected before full length: with a valid "1234", entering
                // "13" fails here because the first two characters should be "12".
                AudioManager.Instance.PlaySound("Error");
                currentPassword = string.Empty;
                GameManager.Instance.GetCurrentLevel().Shake(.5f, 0.5f);
            }
        }
    }
}
