/*
 * The result switches to its active sprite and plays a sound only the first time it is activated.
 * Later calls do nothing.
 */
using UnityEngine;

public class Level042Result : MonoBehaviour
{
    public Sprite activeSprite;
    public bool activated;
    public int requiredValue;

    public void Activate()
    {
        if (!activated)
        {
            AudioManager.Instance.PlaySound("Spell");
            this.activated = true;
            base.GetComponent<SpriteRenderer>().sprite = this.activeSprite;
        }
    }
}
