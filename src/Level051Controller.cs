/*
 * Called after each flag change. Once every flag shows its required sprite, it plays the success
 * sound, disables all flag colliders so no more clicks land, and opens the room.
 */
using UnityEngine;
using DG.Tweening;

public class Level051Controller : MonoBehaviour
{
    public Level051Flag[] flags;

    public void CheckPuzzle()
    {
        for (int i = 0; i < flags.Length; i++)
        {
            if(!flags[i].IsValid())
            {
                return;
            }
        }

        AudioManager.Instance.PlaySound("Success");

        for (int i = 0; i < flags.Length; i++)
        {
            flags[i].gameObject.GetComponent<Collider2D>().enabled = false;
        }
        
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
