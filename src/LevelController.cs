/*
 * Per-level state: the id, the help data, and whether the room is open. OpenRoom shows the
 * corridor and fades the door. After that, SetRoomOpened records the open room and reports the
 * level complete to GameManager. Shake jiggles the level and puts it back at its local origin.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LevelController : MonoBehaviour
{
    public int id;
    private bool roomOpened;
    
    public SpriteRenderer door;

    [HideInInspector]
    public bool helpAvailable;
    [HideInInspector]
    public List<HelpRecord> help;
    public HelpController helpController;

    private void Start()
    {
        roomOpened = false;
    }

    public void Shake(float duration = 1f, float power = 0.2f)
    {
        // The reset assumes that the level normally rests at local position zero.
        transform.DOShakePosition(duration, power).OnComplete( ()=> { transform.localPosition = Vector3.zero; });
    }

    public int GetID()
    {
        return id;
    }

    public void SetRoomOpened()
    {
        roomOpened = true;
        GameManager.Instance.CompleteLevel();
    }

    public bool isRoomOpened()
    {
        return roomOpened;
    }

    public void OpenRoom()
    {
        AudioManager.Instance.PlaySound("OpenDoor");
        GameManager.Instance.corridor.SetActive(true);

        if (door != null)
        {
            // The door collider is disabled at once, so the door cannot be clicked during the
            // one-second fade.
            if (door.GetComponent<Collider2D>() != null)
            {
                door.GetComponent<Collider2D>().enabled = false;
            }
            
            door.DOFade(0.0f, 1.0f).OnComplete(
                () =>   
                {
                    SetRoomOpened();
                });
        }
        else
        {
            // With no door, completion is reported immediately instead of after a fade.
            SetRoomOpened();
        }
    }
}
