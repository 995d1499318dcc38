/*
 * Holds one lock shared by all lights, so only one can be welding at a time. Enables the lattice's
 * collider once every light reports activated.
 */
using UnityEngine;
using DG.Tweening;

public class Level053Controller : MonoBehaviour
{
    public Level053Light[] lights;
    public Collider2D laticeCollider;
    private bool locked;

    public void Lock()
    {
        locked = true;
    }

    public void Unlock()
    {
        locked = false;
    }

    public bool IsLocked()
    {
        return locked;
    }

    public void CheckPuzzle()
    {
        for (int i = 0; i < lights.Length; i++)
        {
            if (!lights[i].IsValid())
            {
                return;
            }
        }

        laticeCollider.enabled = true;
    }
}
