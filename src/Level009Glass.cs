/*
 * Using the glass swaps it to the broken sprite, disables its collider, plays a break sound and
 * advances help.
 */
using UnityEngine;

public class Level009Glass : UseEntityBehaviour
{
    public Sprite brokenSprite;
    
    public override void OnEntityUsed()
    {
        GetComponent<SpriteRenderer>().sprite = brokenSprite;
        GetComponent<BoxCollider2D>().enabled = false;

        AudioManager.Instance.PlaySound("GlassBreak");
        
        HelpManager.Instance.SwitchToNextFrame();
    }
}
