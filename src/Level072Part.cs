/*
 * A clickable part. When clicked, it disables its collider, slides to its target local position
 * and swaps its sprite if one is set. It reports to the controller when the slide ends, which
 * counts toward the three placements that reveal the puzzle.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level072Part : MonoBehaviour, IPointerClickHandler {
    public Vector3 targetPosition;
    public Sprite targetSprite;
    public Collider2D collider2d;
    public SpriteRenderer renderer2d;
    public Level072Controller controller;

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
        collider2d.enabled = false;
        transform.DOLocalMove(targetPosition, 0.3f).SetEase(Ease.InExpo).OnComplete(delegate {
            controller.PlaceElement();
        });
        if (targetSprite != null) {
            renderer2d.sprite = targetSprite;
        }
        AudioManager.Instance.PlaySound("WindShort");
    }
}
