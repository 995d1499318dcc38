/*
 * A hold button for level 7. Pointer down and up, or holding A for the left button and D for the
 * right one, set activated and swap the up and down sprites. Level007Indicator reads activated on
 * both buttons, so the room needs both to be held together.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level007Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject stateUp;
    public GameObject stateDown;

    public bool leftButton;
    public bool activated { get; private set; }

    private void Start()
    {
        if (GameManager.Instance.GetCurrentLevel().GetID() == 7)
        {
            TutorialController.Instance.ShowMessage("Tutorial.Intro08", null);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Button");
        activated = true;
        stateUp.SetActive(false);
        stateDown.SetActive(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Button");
        activated = false;
        stateUp.SetActive(true);
        stateDown.SetActive(false);
    }

    private void Update()
    {
        if (leftButton)
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                // A null event is passed because the handlers never read it.
                OnPointerDown(null);
            }

            if (Input.GetKeyUp(KeyCode.A))
            {
                OnPointerUp(null);
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.D))
            {
                OnPointerDown(null);
            }
            
            if (Input.GetKeyUp(KeyCode.D))
            {
                OnPointerUp(null);
            }
        }
    }
}
