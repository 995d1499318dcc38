/*
 * Checks after each weight move. When every weight sits at its required height, it plays the
 * success sound, disables their colliders, raises them all to the top and opens the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level052Controller : MonoBehaviour
{
    public Level052Weight[] weights;

    public void CheckPuzzle()
    {
        for (int i = 0; i < weights.Length; i++)
        {
            if (!weights[i].IsValid())
            {
                return;
            }
        }

        AudioManager.Instance.PlaySound("Success");

        for (int i = 0; i < weights.Length; i++)
        {
            weights[i].gameObject.GetComponent<Collider2D>().enabled = false;

            weights[i].Hide();
        }

        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
