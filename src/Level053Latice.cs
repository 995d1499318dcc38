/*
 * Clickable only after the controller enables its collider. It hides all lights and shakes for one
 * second, then fades out over half a second and opens the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level053Latice : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer renderer;
    public Collider2D collider;

    public Level053Light[] lights;

    public void OnPointerClick(PointerEventData eventData)
    {
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].Hide();
        }

        // Disabled at once, so further clicks are not received during the sequence.
        collider.enabled = false;

        AudioManager.Instance.PlaySound("Creak");

        transform.DOShakeRotation(1, 5, 10, 90).OnComplete(() => {

            AudioManager.Instance.PlaySound("Success");

            renderer.DOFade(0, 0.5f)
                .OnComplete(() => {

                    GameManager.Instance.GetCurrentLevel().OpenRoom();
                });
        });

        HelpManager.Instance.SwitchToNextFrame();
    }
}
