/*
 * Holds the on/off state of one jumper and shows it by switching between the on and off sprites.
 */
using UnityEngine;

public class Level054Jumper : MonoBehaviour
{
    public Sprite spriteOn;
    public Sprite spriteOff;
    private SpriteRenderer renderer;
    private bool activated;

    private void Start()
    {
        // Activate and Deactivate write through this renderer, so they rely on Start having run
        // first.
        renderer = GetComponent<SpriteRenderer>();
    }

    public void Activate()
    {
        activated = true;
        renderer.sprite = spriteOn;
    }

    public void Deactivate()
    {
        activated = false;
        renderer.sprite = spriteOff;
    }

    public bool IsActivated()
    {
        return activated;
    }
}
