/*
 * Using the required entity on the box shows every object listed in objectsToOpen, plays a sound
 * and advances help.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level068Box : UseEntityBehaviour {
    public GameObject[] objectsToOpen;
    
    public override void OnEntityUsed() {
        AudioManager.Instance.PlaySound("OpenLock");
        for (int i = 0; i < objectsToOpen.Length; i++)
        {
            objectsToOpen[i].SetActive(true);
        }
        HelpManager.Instance.SwitchToNextFrame();
    }
}
