/*
 * The box's first child is its open-door visual, and that child's active state is the box's opened
 * flag. Clicks go to the controller, which decides whether the box opens or everything resets.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level038Box : MonoBehaviour, IPointerClickHandler
{
    public Level038Controller controller;
    private GameObject openedDoor;

    private void Start()
    {
        // The open visual must be the first child.
        this.openedDoor = base.transform.GetChild(0).gameObject;
    }

    public void Open()
    {
        this.openedDoor.SetActive(true);
        AudioManager.Instance.PlaySound("Creak");
        HelpManager.Instance.SwitchToNextFrame();
    }

    public void Close()
    {
        this.openedDoor.SetActive(false);
    }

    public bool IsOpened()
    {
        return this.openedDoor.activeSelf;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        this.controller.TapOnBox(this);
    }
}
