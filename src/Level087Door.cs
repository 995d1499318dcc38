/*
 * Opens the current level's room when the entity is used.
 */
using UnityEngine;

public class Level087Door : UseEntityBehaviour {

    public override void OnEntityUsed() {
        GameManager.Instance.GetCurrentLevel().OpenRoom();
    }
}
