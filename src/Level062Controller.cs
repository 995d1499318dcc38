using UnityEngine;

/// <summary>
/// Tracks taps on pictures against a fixed order; the lock blocks input during animations and after
/// solving.
/// </summary>
public class Level062Controller : MonoBehaviour {
    private int currentStringIndex;
    private bool locked;

    private int[] validPicturesSequence = { 0, 1, 2, 3 };

    public void Lock() {
        locked = true;
    }

    public void Unlock() {
        if (currentStringIndex < validPicturesSequence.Length) locked = false;
    }

    public bool Locked() {
        return locked;
    }

    public bool EnterPicture(int id) {
        // A wrong picture restarts from the first step; a correct tap of picture 0 after an error
        // still counts as step one.
        if (validPicturesSequence[currentStringIndex] == id) {
            currentStringIndex++;
            // Locking here keeps it locked for good: the picture's fade callback calls Unlock,
            // which leaves it locked once the sequence is done.
            if (currentStringIndex == validPicturesSequence.Length) {
                locked = true;
                GameManager.Instance.GetCurrentLevel().OpenRoom();
            }

            return true;
        }

        currentStringIndex = 0;
        GameManager.Instance.GetCurrentLevel().Shake(1f, 0.1f);
        AudioManager.Instance.PlaySound("Error");
        return false;
    }
}
