/*
 * Passes this object's 2D trigger contacts to the controller, picking the point from the other
 * object's name.
 */
using System;
using UnityEngine;

public class Level098Point : MonoBehaviour
{
    [SerializeField]
    private Level098Controller _controller;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Checks run in this order and test substrings, so only the first match counts; a name
        // containing none of the four strings is ignored.
        if (collision.gameObject.name.Contains("YellowPoint"))
        {
            _controller.EnterPoint(Level098Controller.Point.Yellow);
        }
        else if (collision.gameObject.name.Contains("BluePoint"))
        {
            _controller.EnterPoint(Level098Controller.Point.Blue);
        }
        else if (collision.gameObject.name.Contains("APoint"))
        {
            _controller.EnterPoint(Level098Controller.Point.A);
        }
        else if (collision.gameObject.name.Contains("BPoint"))
        {
            _controller.EnterPoint(Level098Controller.Point.B);
        }
    }
}
