/*
 * Pulling this rope vertically moves a mirror up or down with it, 1.3 times as far.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level064Rope : MonoBehaviour, IDragHandler, IPointerDownHandler, IBeginDragHandler {
    Vector3 tapPosition;
    Vector3 initialPosition;
    Vector3 initialMirrorPosition;

    public Transform mirror;

    public void OnDrag(PointerEventData eventData) {
        var ray = Camera.main.ScreenToWorldPoint(eventData.position);
        // The pointer's world-space travel since the press is added to the rope's start height.
        var yPos = initialPosition.y + ray.y - tapPosition.y;

        if (yPos > 3.727069f) {
            yPos = 3.727069f;
        } else if (yPos < 1.14f) {
            yPos = 1.14f;
        }

        transform.localPosition = new Vector3(initialPosition.x, yPos, initialPosition.z);
        // For example, a rope moving from 2.0 to 2.5 raises the mirror by 0.65 from its start.
        mirror.localPosition = new Vector3(initialMirrorPosition.x,
            initialMirrorPosition.y + (transform.localPosition.y - initialPosition.y) * 1.3f,
            initialMirrorPosition.z);
    }

    /// <summary>
    /// Each press records the start positions, so a drag moves both objects relative to where they
    /// were at that press.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
        tapPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.localPosition;
        initialMirrorPosition = mirror.localPosition;
    }

    public void OnBeginDrag(PointerEventData eventData) {
        AudioManager.Instance.PlaySound("Pull");
    }
}
