/*
 * When used, shows the opened chest, disables the given collider and plays a creak.
 */
using UnityEngine;
public class Level072Chest : UseEntityBehaviour {
    public GameObject openedChest;
    public Collider2D collider2d;

    public override void OnEntityUsed() {
        openedChest.SetActive(true);
        collider2d.enabled = false;
        AudioManager.Instance.PlaySound("Creak");
    }
}
