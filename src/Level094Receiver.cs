/*
 * When hit, it updates the ray of every linked source, passing the beam on.
 */
using Extra.Behaviours;
using UnityEngine;

public class Level094Receiver : MonoBehaviour
{
    [SerializeField] private Level094Source[] _linkedSource;

    public void Hit()
    {
        for (int i = 0; i < _linkedSource.Length; i++)
        {
            _linkedSource[i].UpdateRay();
        }
    }
}
