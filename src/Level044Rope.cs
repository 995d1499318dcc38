/*
 * Clicking the rope tugs it down one unit. It then toggles the panel between its starting height
 * and 2.72 units below it, and lets the rope spring back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level044Rope : MonoBehaviour, IPointerClickHandler
{
    public Transform panel;
    public bool panelVisible;
    public bool locked;

    private float currentYPos;
    private float panelDefaultPosY;

    void Start ()
    {
        // Rest heights are captured once, so repeated pulls always return to the same positions
        // instead of drifting.
        currentYPos = transform.localPosition.y;
        panelDefaultPosY = panel.localPosition.y;
    }

    public void OnPointerClick (PointerEventData eventData)
    {
        if (!locked)
        {
            // Stays set until the panel tween finishes, so clicks during the animation are
            // ignored.
            locked = true;

            Sequence s = DOTween.Sequence();

            AudioManager.Instance.PlaySound("Creak");

            // The panel starts moving only after the 0.5 s pull completes. The rope's 1 s return,
            // appended to the sequence, then runs alongside the 1 s panel move.
            s.Append(transform.DOLocalMoveY(currentYPos - 1, 0.5f)
                .OnComplete(() => {

                    if (panelVisible)
                    {
                        panel.DOLocalMoveY(panelDefaultPosY, 1)
                            .OnComplete(() =>
                            {
                                locked = false;
                            });

                        panelVisible = false; 
                    } 
                    else
                    {
                        panel.DOLocalMoveY(panelDefaultPosY - 2.72f, 1)
                            .OnComplete(() =>
                            {
                                locked = false;
                            });

                        panelVisible = true;
                    }
                }));

            s.Append(transform.DOLocalMoveY(currentYPos, 1f));
        }
    }
}
