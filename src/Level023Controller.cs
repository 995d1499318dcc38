/*
 * Opens the room once every arrow reports Valid; complete then makes later checks do nothing, so
 * the room opens only once.
 */
using UnityEngine;

public class Level023Controller : MonoBehaviour
{
    public Level023Arrow[] arrows;
    public bool complete;

    public void Check()
    {
        if (!complete)
        {
            for (int i = 0; i < arrows.Length; i++)
                if (!arrows[i].Valid())
                    return;
            complete = true;
            GameManager.Instance.GetCurrentLevel().OpenRoom();
        }
    }
}
