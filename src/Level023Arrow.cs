/*
 * An arrow that turns a quarter turn per click, keeping rotationIndex in 0..3. When the tween ends
 * it asks the controller to check all arrows.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level023Arrow : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Blocks clicks until the rotation tween completes, so rotationIndex and the visible angle
    /// stay in step.
    /// </summary>
    private bool locked;
    private int rotationIndex = 0;
    public int requiredIndex;
    public Level023Controller controller;

    public bool Valid() { return rotationIndex == requiredIndex; }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!locked)
        {
            AudioManager.Instance.PlaySound("WindUp");
            locked = true;
            rotationIndex++;
            // From 3 the index wraps to 0, so the tween targets 0°. A requiredIndex outside 0..3
            // can never be valid.
            if (rotationIndex > 3)
                rotationIndex = 0;
            
            transform.DOLocalRotate(new Vector3(0f, 0f, 90f * rotationIndex), 1f, RotateMode.Fast).OnComplete(()=>
            {
                controller.Check();
                locked = false;
            });
            HelpManager.Instance.SwitchToNextFrame(1.1f);
        }
    }
}
