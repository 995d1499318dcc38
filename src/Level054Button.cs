/*
 * A board button with on and off sprites and a list of links, each naming another button and the
 * jumper between them. It answers the field's queries about links and free jumpers and forwards
 * clicks to the field.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level054Button : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Assigned in Start; Select and Deselect depend on it.
    /// </summary>
    private SpriteRenderer renderer;
    public Sprite spriteOn;
    public Sprite spriteOff;

    private bool turnedOn;

    [System.Serializable]
    public struct Link
    {
        public Level054Button linkedButton;
        public Level054Jumper jumper;
    }

    public Link[] links;

    public Level054Field field;

    /// <summary>
    /// A default link with null button and jumper, returned when no link matches.
    /// </summary>
    private Link emptyLink = new Link();

    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();

        turnedOn = false;
    }

    public void Select()
    {
        turnedOn = true;

        renderer.sprite = spriteOn;
    }

    public bool IsSelected()
    {
        return turnedOn;
    }

    public void Deselect()
    {
        turnedOn = false;

        renderer.sprite = spriteOff;

        // Turning off deactivates the jumper on every link, not only an active one.
        for (int i = 0; i < links.Length; i++)
        {
            links[i].jumper.Deactivate();
        }
    }

    public void OnPointerClick (PointerEventData eventData)
    {
        field.SelectButton(this);
    }

    public bool IsLinkedWith(Level054Button button)
    {
        for (int i = 0; i < links.Length; i++)
        {
            if (links[i].linkedButton.Equals(button))
            {
                return true;
            }
        }

        return false;
    }

    public Link GetLinkForButton(Level054Button button)
    {
        for (int i = 0; i < links.Length; i++)
        {
            // The first matching link wins.
            if (links[i].linkedButton.Equals(button))
            {
                return links[i];
            }
        }

        // Callers get null fields here, so they must check before using the jumper.
        return emptyLink;
    }

    public int AvailableTurnsCount()
    {
        int result = 0;

        for (int i = 0; i < links.Length; i++)
        {
            // Counts links whose jumper is not activated; three links with one active jumper give
            // 2.
            if (!links[i].jumper.IsActivated())
            {
                result++;
            }
        }

        return result;
    }
}
