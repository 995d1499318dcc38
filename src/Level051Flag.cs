/*
 * Each click fades the flag out, steps to the next sprite in the list, fades it back in and asks
 * the controller to check the puzzle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level051Flag : MonoBehaviour, IPointerClickHandler
{
    public Sprite[] sprites;
    public int currentIndex;
    public string requiredName;
    public SpriteRenderer renderer;
    private bool locked;
    public Level051Controller controller;

    void Start ()
    {
        // Shows the configured starting sprite; currentIndex must lie inside sprites.
        renderer.sprite = sprites[currentIndex];

        locked = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!locked)
        {
            AudioManager.Instance.PlaySound("Cloth");

            // Blocks clicks during the 0.4 s fade out and back in.
            locked = true;

            renderer.DOFade(0, 0.2f)
                .OnComplete(() => {
                    currentIndex++;

                    // Wraps to the first sprite; with three sprites, index 2 is followed by 0.
                    if (currentIndex >= sprites.Length) { currentIndex = 0; }

                    renderer.sprite = sprites[currentIndex];

                    renderer.DOFade(1, 0.2f)
                        .OnComplete(() =>
                        {
                            locked = false;

                            controller.CheckPuzzle();
                        });
                });

            HelpManager.Instance.SwitchToNextFrame(0.5f);
        }
    }

    public bool IsValid()
    {
        // Compares by sprite asset name, not by index.
        return renderer.sprite.name.Equals(requiredName);
    }
}
