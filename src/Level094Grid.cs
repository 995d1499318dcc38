/*
 * Snaps positions to a grid whose points are the children present at Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level094Grid : MonoBehaviour
{
    private List<Transform> _points;

    private void Awake()
    {
        _points = new List<Transform>();

        for (int i = 0; i < transform.childCount; i++)
        {
            _points.Add(transform.GetChild(i));    
        }
    }

    public Vector3 GetGridPosition(Vector3 originalPosition)
    {
        float distance = 999f;
        Vector3 position = Vector3.zero;

        for (int i = 0; i < _points.Count; i++)
        {
            // Compares in x and y only, since the Vector2 conversion drops z; with no child closer
            // than 999, or no children, the result is the zero vector.
            var dist = Vector2.Distance(_points[i].localPosition, originalPosition);
            if (dist < distance)
            {
                distance = dist;
                position = _points[i].localPosition;
            }
        }

        return position;
    }
}
