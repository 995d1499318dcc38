/*
 * This is one tile of the wire puzzle. Its sprite name sets which sides connect, and each click
 * turns it a quarter turn and shifts those side flags to match. The controller rechecks the grid
 * when the turn animation ends. sidesUsage marks sides already visited by the controller's search.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level041Cell : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// These are the indexes into sides and sidesUsage, going clockwise from the top.
    /// </summary>
    public const int TOP = 0;
    public const int RIGHT = 1;
    public const int BOTTOM = 2;
    public const int LEFT = 3;

    public bool[] sides;
    public bool[] sidesUsage;
    public int rotation;
    private Vector3 rotationVector;
    private bool canRotate;
    public Level041Controller controller;
    public GameObject contact;
    public AudioClip tapSound;
    private bool locked;

    public SpriteRenderer renderer2d;

    private void Start()
    {
        // rotation 4 stands for a full turn, so the first click wraps it to 1 and aims at 90
        // degrees.
        this.rotation = 4;
        this.rotationVector = new Vector3();
        this.canRotate = true;
        this.sides = new bool[4];
        string name = this.renderer2d.sprite.name;
        if (name.Equals("Key"))
        {
            // The Key tile never turns. Any sprite name not listed leaves all sides closed.
            this.canRotate = false;
            this.sides[BOTTOM] = true;
            this.sides[LEFT] = true;
        }
        else if (name.Equals("Element01"))
        {
            this.sides[TOP] = true;
            this.sides[RIGHT] = true;
            this.sides[BOTTOM] = true;
        }
        else if (name.Equals("Element02"))
        {
            this.sides[LEFT] = true;
            this.sides[RIGHT] = true;
        }
        else if (name.Equals("Element03"))
        {
            this.sides[TOP] = true;
            this.sides[LEFT] = true;
        }
        else if (name.Equals("Lock"))
        {
            this.sides[TOP] = true;
        }
        this.sidesUsage = new bool[4];
        this.Reset();
    }

    public void Reset()
    {
        for (int i = 0; i < this.sidesUsage.Length; i++)
        {
            this.sidesUsage[i] = false;
        }
    }

    public void Rotate()
    {
        AudioManager.Instance.PlaySound("Pip");
        this.rotation++;
        if (this.rotation > 4)
        {
            this.rotation = 1;
        }
        this.rotationVector.Set(0f, 0f, this.rotation * 90f);
        // The sides shift so the old right becomes top and the old bottom becomes right, and so
        // on. Example: Element03, open at top and left, becomes open at left and bottom.
        bool top = this.sides[TOP];
        this.sides[TOP] = this.sides[RIGHT];
        this.sides[RIGHT] = this.sides[BOTTOM];
        this.sides[BOTTOM] = this.sides[LEFT];
        this.sides[LEFT] = top;
        this.renderer2d.gameObject.transform.DOLocalRotate(this.rotationVector, 0.3f, RotateMode.FastBeyond360).OnComplete(delegate
        {
            this.controller.CheckPuzzle();
            // locked is cleared only after the turn has completed and the grid has been checked.
            locked = false;
        });
        HelpManager.Instance.SwitchToNextFrame(0.4f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (this.canRotate)
        {
            // Clicks made during a turn are dropped, not queued.
            if (this.locked)
            {
                return;
            }
            this.locked = true;
            this.Rotate();
        }
    }
}
