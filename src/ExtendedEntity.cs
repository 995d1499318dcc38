/*
 * An entity with several possible combine partners and an optional item that appears when it is
 * used. GetCombineWith returns the first non-null partner, and EqualsCombineWith accepts any
 * partner in the array. Use cleans the cell, then pushes usageResult into the inventory.
 */
using UnityEngine;

public class ExtendedEntity : Entity
{
    public Entity[] combineWithEntities;

    public Entity usageResult;

    public override Entity GetCombineWith()
    {
        for (int i = 0; i < combineWithEntities.Length; i++)
        {
            if (combineWithEntities[i] != null)
            {
                return combineWithEntities[i];
            }
        }

        return null;
    }

    public override void Use()
    {
        base.Use();

        if (usageResult != null)
        {
            // Duration 0 makes the flight instant, and this Push still switches the help frame.
            usageResult.Push(0f);
        }
    }

    public override bool EqualsCombineWith(Entity entity)
    {
        if (entity == null)
        {
            return false;
        }

        for (int i = 0; i < combineWithEntities.Length; i++)
        {
            if (combineWithEntities[i] != null && combineWithEntities[i].Equals(entity))
            {
                return true;
            }
        }

        return false;
    }
}
