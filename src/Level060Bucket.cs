/*
 * Using the entity on the bucket shows the wet entity's sprite and then pushes it.
 */
using UnityEngine;
using DG.Tweening;

public class Level060Bucket : UseEntityBehaviour
{
    public Entity wet;

    public override void OnEntityUsed()
    {
        wet.GetComponent<SpriteRenderer>().enabled = true;
        wet.Push();
    }
}
