/*
 * Opens the room once every puzzle part reports placed. Each part calls this when its move
 * finishes, and with no parts any call opens the room.
 */
using DG.Tweening;
using UnityEngine;

public class Level068Controller : MonoBehaviour
{
    
    public Level068PuzzlePart[] parts;

    public void CheckPuzzle()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            if (!parts[i].IsPlaced())
            {
                return;
            }
        }
        
        AudioManager.Instance.PlaySound("Success");
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
