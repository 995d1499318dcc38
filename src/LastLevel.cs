/*
 * A click asks Master to show the help with ID HelpLevel100.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LastLevel : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Master.Instance.Show("HelpLevel100");
    }
}
