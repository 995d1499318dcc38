/*
 * Checks keys against validPassword one letter at a time, with keyIndex as the next position. A
 * wrong key restarts from the first letter and flips back every flipped button.
 */
using UnityEngine;

public class Level028Controller : MonoBehaviour
{
    private int keyIndex = 0;
    private string validPassword = "PASSWORD";
    
    public void EnterKey(string key)
    {
        // A key whose flip ends after the solve is ignored.
        if (keyIndex >= validPassword.Length) return;
        if (validPassword.Substring(keyIndex, 1).Equals(key))
        {
            // After "PAS", keyIndex is 3 and only "S" is accepted next.
            keyIndex++;
            if (keyIndex >= validPassword.Length)
            {
                GameManager.Instance.GetCurrentLevel().OpenRoom();
                for (int i = 0; i < transform.childCount; i++)
                    transform.GetChild(i).GetComponent<Level028Button>().enabled = false;
            }
        }
        else
        {
            keyIndex = 0;
            AudioManager.Instance.PlaySound("Button");
            // The button that sent the wrong key is flipped too, so it is turned back as well.
            for(int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).GetComponent<Level028Button>().flipped)
                    transform.GetChild(i).GetComponent<Level028Button>().FlipBack();
            }
        }
    }
}
