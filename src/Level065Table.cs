/*
 * Using the required entity opens the table once: its collider is turned off and the opened
 * version is shown.
 */
using UnityEngine;

public class Level065Table : UseEntityBehaviour {
    public GameObject openedTable;

    public override void OnEntityUsed() {
        GetComponent<Collider2D>().enabled = false;
        openedTable.SetActive(true);
        AudioManager.Instance.PlaySound("LockOpen");
        HelpManager.Instance.SwitchToNextFrame();
    }
}
