/*
 * Converts swipe angles into directions and vectors into angles.
 */
using UnityEngine;

public class MathHelper
{
    public enum SwipeDirection
    {
        LEFT,
        RIGHT,
        UP,
        DOWN
    }
    /// <summary>
    /// Takes degrees. 90 maps to DOWN, 180 to RIGHT and 270 to UP, and a boundary goes to the
    /// earlier test, so 135 is DOWN. Anything below 45 or above 315, including negative values, is
    /// LEFT.
    /// </summary>
    public static SwipeDirection AngleToDirection(float angle)
    {
        if (angle >= 45 && angle <= 135)
        {
            return SwipeDirection.DOWN;
        }
        else if (angle >= 135 && angle <= 225)
        {
            return SwipeDirection.RIGHT;
        }
        else if (angle >= 225 && angle <= 315)
        {
            return SwipeDirection.UP;
        }
        else
        {
            return SwipeDirection.LEFT;
        }
    }

    public static float Angle(Vector2 p)
    {
        // Returns radians in [0, 2π); for example, (0, -1) gives atan2 -π/2, which becomes 3π/2.
        return Mathf.Repeat(Mathf.Atan2(p.y, p.x), Mathf.PI * 2);
    }
}
