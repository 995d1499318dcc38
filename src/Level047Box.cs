/*
 * A one-shot container. The first click disables its collider, reveals the opened version and
 * advances the help frame. The sound it plays depends on whether the object is named "Table".
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level047Box : MonoBehaviour, IPointerClickHandler
{
    public GameObject openedState;

    public void OnPointerClick (PointerEventData eventData)
    {
        GetComponent<Collider2D>().enabled = false;

        openedState.SetActive(true);

        if (gameObject.name.Equals("Table"))
        {
            AudioManager.Instance.PlaySound("ShelveOpen");
        } else
        {
            AudioManager.Instance.PlaySound("Creak");
        }

        HelpManager.Instance.SwitchToNextFrame();
    }
}
