/*
 * When every ball is Valid, turns off all ball colliders so they stop receiving pointer input,
 * then opens the room.
 */
using UnityEngine;

public class Level025Controller : MonoBehaviour
{
    public Level025Ball[] balls;

    public void Check()
    {
        for (int i = 0; i < balls.Length; i++)
            if (!balls[i].Valid())
                return;
        for (int i = 0; i < balls.Length; i++)
            balls[i].gameObject.GetComponent<Collider2D>().enabled = false;
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
