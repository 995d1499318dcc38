/*
 * Clicking the ice drops the frozen box entity at the ice's position, pushes it and hides the ice.
 * Level047Clock enables this behaviour.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level047FridgeIce : MonoBehaviour, IPointerClickHandler
{
    public Entity frozenBox;

    void Start()
    {
        
    }

    public void OnPointerClick (PointerEventData eventData)
    {
        frozenBox.transform.position = transform.position;

        frozenBox.Push();

        gameObject.SetActive(false);
    }
}
