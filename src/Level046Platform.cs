/*
 * Moves the platform between route points. Move looks up a connection in the requested direction
 * and glides there over one second, blocking further moves meanwhile. Arriving at the point named
 * "Point11" slides the first child out and disables all levers. The room opens once that slide
 * ends.
 */
using UnityEngine;
using DG.Tweening;

public class Level046Platform : MonoBehaviour
{
    public Level046PathPoint currentPoint;
    private bool locked;
    public Collider2D[] levers;

    void Start ()
    {
        // Snaps to the starting node so the position matches currentPoint before any move.
        transform.position = currentPoint.transform.position;
    }

    public void Move(Level046PathPoint.Direction direction)
    {
        if (!locked)
        {
            locked = true;

            for (int i = 0; i < currentPoint.connections.Length; i++)
            {
                // Only the first connection with the matching direction is taken.
                if (currentPoint.connections[i].direction.Equals(direction))
                {
                    HelpManager.Instance.SwitchToNextFrame(1.1f);

                    // Updated before the tween so the completion callback sees the destination.
                    currentPoint = currentPoint.connections[i].point;

                    AudioManager.Instance.PlaySound("DragMetal");

                    transform.DOMove(currentPoint.transform.position, 1)
                        .OnComplete(() =>
                        {
                            locked = false;

                            if (currentPoint.name.Equals("Point11"))
                            {
                                transform.GetChild(0).DOLocalMoveX(0.2f, 1)
                                .OnComplete(() =>
                                {
                                    GameManager.Instance.GetCurrentLevel().OpenRoom();
                                });

                                for (int j = 0; j < levers.Length; j++)
                                {
                                    levers[j].enabled = false;
                                }
                            }
                        });

                    return;
                }
            }

            // Reached when no connection points that way: the lock is released at once and nothing
            // moves.
            locked = false;
        }
    }
}
