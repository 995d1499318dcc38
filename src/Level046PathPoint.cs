/*
 * A node in the platform's route graph. Each connection names a neighbouring point and the lever
 * direction that leads to it.
 */
using UnityEngine;

public class Level046PathPoint : MonoBehaviour
{
    public Connection[] connections;

    [System.Serializable]
    public struct Connection
    {
        public Level046PathPoint point;
        public Direction direction;
    }

    public enum Direction
    {
        LEFT,
        TOP,
        RIGHT,
        BOTTOM
    };
}
