/*
 * Each click lowers the weight one step through six heights, wrapping back to the top, then asks
 * the controller to check.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level052Weight : MonoBehaviour, IPointerClickHandler
{
    private int heightIndex;
    private bool locked;
    public int requiredIndex;
    public Level052Controller controller;
    private float deltaHeight = 0.75f;
    private float topHeight = 4f;

    void Start()
    {
        locked = false;
    }

    public void OnPointerClick (PointerEventData eventData)
    {
        if (!locked)
        {
            AudioManager.Instance.PlaySound("Creak");

            locked = true;

            // Cycles from 0 to 5. The target Y is 4 - 0.75 * index, so index 3 gives 1.75 and
            // index 5 gives 0.25 before wrapping back to 4.
            heightIndex++;

            if (heightIndex > 5) { heightIndex = 0; }

            transform.DOLocalMoveY(topHeight - deltaHeight * heightIndex, 0.5f)
                .OnComplete(() =>
                {
                    locked = false;

                    controller.CheckPuzzle();
                });

            HelpManager.Instance.SwitchToNextFrame(0.6f);
        }
    }

    public bool IsValid()
    {
        return heightIndex == requiredIndex;
    }

    public void Hide()
    {
        // Moves to index 0's height; heightIndex itself is left unchanged.
        transform.DOLocalMoveY(topHeight, 0.5f);
    }
}
