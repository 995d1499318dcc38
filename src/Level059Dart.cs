/*
 * A dart that can be clicked to move it to a fixed spot and push it back onto the minigame's
 * available stack. Hit places the dart one unit left of the hit point and slides it in over 0.1 s.
 * It then shakes the target for 0.3 s and runs the callback afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level059Dart : MonoBehaviour, IPointerClickHandler
{
    public Level059Minigame minigame;
    public bool hitInTheTarget;

    public void OnPointerClick(PointerEventData eventData)
    {
        transform.position = new Vector3(-5, 0, -2);
        minigame.PickupDart(this);
    }

    public void Hit(Vector3 targetPosition, Transform target, System.Action callback)
    {
        transform.position = targetPosition + Vector3.left;
        transform.DOMove(targetPosition, 0.1f).OnComplete(() =>
        {
            AudioManager.Instance.PlaySound("Hit");
            target.DOShakePosition(0.3f, 0.1f).OnComplete(()=> 
            {
                if(callback != null)
                {
                    callback();
                }
            });
        });
        // This is set at once, before the move tween ends. Parenting to the target makes the dart
        // follow the target when it moves.
        transform.parent = target;
    }
}
