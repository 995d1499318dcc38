/*
 * Turns the handle by dragging around its pivot, and each rotation step raises or lowers the
 * rollet. OnPointerDown stores the pointer's angle and the current z rotation. OnDrag rotates by
 * how far the pointer's angle has moved since then. Once the rollet climbs past 3.8, it snaps to
 * the top, the door collider is enabled and this component is disabled. A looping sound runs from
 * drag begin to drag end.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level055Handle : MonoBehaviour, IDragHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler
{
    private Vector3 tapPosition;
    private float angle;
    private float tapAngle;
    private float startAngle;

    public Transform rollet;
    public Collider2D doorCollider;

    private AudioSource sound;

    private void Start()
    {
        sound = gameObject.AddComponent<AudioSource>();
        sound.clip = AudioManager.Instance.GetSound("Pull");
        sound.loop = true;
        sound.mute = AudioManager.Instance.SoundsMuted();
    }

    public void OnDrag(PointerEventData eventData)
    {
        sound.mute = AudioManager.Instance.SoundsMuted();
        tapPosition = Camera.main.ScreenToWorldPoint(eventData.position) - transform.position;

        // Atan2 returns −180..180, and adding 180 maps it to 0..360, the same range that
        // eulerAngles.z reports.
        angle = Mathf.Atan2(tapPosition.y, tapPosition.x) * Mathf.Rad2Deg + 180;

        float beforeAngle = transform.localRotation.eulerAngles.z;

        transform.localRotation = Quaternion.Euler(0, 0, startAngle + angle - tapAngle);

        // A jump of 270 degrees or more means the angle wrapped past 0/360 in one step, such as
        // 359 to 1. That step is skipped rather than moving the rollet by 358 × 0.003.
        if (Mathf.Abs(beforeAngle - transform.localRotation.eulerAngles.z) < 270)
        {
            // Each degree moves the rollet 0.003 units. If z drops from 100 to 90, the rollet
            // rises by 10 × 0.003 = 0.03. The result is then clamped to 0.271..4.44.
            float newXPos = rollet.localPosition.y - (beforeAngle - transform.localRotation.eulerAngles.z) * 0.003f;
            if (newXPos < 0.271f)
            {
                newXPos = 0.271f;
            }
            else if(newXPos > 4.44f)
            {
                newXPos = 4.44f;
            }

            // Above 3.8 the rollet finishes the climb by tween, and the door becomes clickable.
            // Below it, the door collider stays off, so lowering the rollet again closes off the
            // door.
            if (newXPos > 3.8f)
            {
                doorCollider.enabled = true;
                rollet.DOLocalMoveY(4.44f, 0.4f);
                this.enabled = false;
                sound.Stop();
            }
            else
            {
                doorCollider.enabled = false;
            }
            

            rollet.localPosition = new Vector3(rollet.localPosition.x, newXPos, rollet.localPosition.z);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        tapPosition = Camera.main.ScreenToWorldPoint(eventData.position) - transform.position;

        tapAngle = Mathf.Atan2(tapPosition.y, tapPosition.x) * Mathf.Rad2Deg + 180;
        startAngle = transform.localRotation.eulerAngles.z;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        sound.Stop();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        sound.Play();
    }
}
