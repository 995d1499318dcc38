/*
 * A clickable scene item that, when pressed, flies into the first free inventory cell. Push plays
 * a sound, takes a free cell, reparents the item there and hides it, then tweens a particle effect
 * to the cell with LeanTween. When the tween completes, the item reappears at the inventory
 * position and the effect stops looping. Combination getters expose its partner and the result,
 * and Use empties the cell the item holds. With no free cell, Push only plays the sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Entity : MonoBehaviour, IPointerDownHandler
{
    private float flyingSpeed;

    public Sprite drawableOnPickup;

    public Entity combineWith;

    public Entity combineResult;

    /// <summary>
    /// Assigned by Push; Use relies on it holding the cell the item was placed in.
    /// </summary>
    private Cell freeCell;
    private GameObject pushEffect;
    private GameManager gameManager;
    private Vector3 inventoryPosition;

    private Vector3 defaultObjectScale;
    /// <summary>
    /// Local position used while the item waits hidden in its cell, before OnPushComplete moves it
    /// to inventoryPosition.
    /// </summary>
    private Vector3 awayPosition;

    private System.Action onPushCompleteAction;
    private System.Action onPushAction, onSelect, onDeselect;

    private void Start()
    {
        flyingSpeed = 10;
        // Found by name, so the scene needs an object called GameManager carrying that component.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        inventoryPosition = new Vector3(0, 0, -16);
        awayPosition = new Vector3(0, 0, -100);
        onPushCompleteAction = OnPushComplete;
    }

    private void OnPushComplete()
    {
        // Only a successful Push assigns pushEffect, so a completion without one leaves the item
        // untouched.
        if (pushEffect != null)
        {
            gameObject.SetActive(true);
            gameObject.transform.localPosition = inventoryPosition;
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
            // Turning looping off lets the effect finish its current cycle instead of repeating at
            // the cell.
            pushEffect.GetComponent<ParticleSystem>().loop = false;
        }
    }

    public virtual void Use()
    {
        freeCell.Clean();
    }

    public void SetOnPushAction(System.Action action)
    {
        onPushAction = action;
    }

    public virtual Entity GetCombineWith()
    {
        return combineWith;
    }

    public virtual bool EqualsCombineWith(Entity entity)
    {
        return GetCombineWith().Equals(entity);
    }

    public Entity GetCombineResult()
    {
        return combineResult;
    }

    public void PushAnimationEvent()
    {
        Push(1.0f);
    }

    public void Push()
    {
        Push(1.0f);
    }

    public void OnDeselect()
    {
        if (onDeselect != null)
            onDeselect();
    }

    public void OnSelect()
    {
        if (onSelect != null)
            onSelect();
    }

    public void Push(float duration)
    {
        Push(duration, true);
    }

    public void Push(float duration, bool switchHelpFrame)
    {
        AudioManager.Instance.PlaySound("PickItem");
        // An item pushed while inactive has not started yet, so it is set up here first.
        if (onPushCompleteAction == null) Start();
        freeCell = GameManager.Instance.GetInventoryController().GetFreeCell();

        if (freeCell != null)
        {
            if (gameObject.GetComponent<Animator>() != null)
            {
                gameObject.GetComponent<Animator>().enabled = false;
            }

            if (drawableOnPickup != null)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = drawableOnPickup;
            }

            freeCell.SetEntity(this);

            pushEffect = (GameObject) Instantiate(Resources.Load("PushEffect"));
            pushEffect.transform.position = gameObject.transform.position;
            // Bounds times 100 are compared against limits of 100 wide by 109 high. Example: a 2.0
            // by 1.0 sprite gives x 200 and y 100, with ratios 2 and about 0.92, so the scale is
            // 0.5.
            float x = gameObject.GetComponent<SpriteRenderer>().bounds.size.x * 100;
            float y = gameObject.GetComponent<SpriteRenderer>().bounds.size.y * 100;
            float ratio = 1f;

            if (x > 100 || y > 109)
            {
                // The side furthest past its own limit decides the scale.
                if (x / 100f > y / 109f) ratio = 1f / (x / 100f);
                else ratio = 1f / (y / 109f);
            }

            // Deactivated before reparenting, so the item stays hidden until OnPushComplete
            // reactivates it.
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(ratio, ratio, 1f);
            gameObject.transform.parent = freeCell.gameObject.transform;
            gameObject.transform.localPosition = awayPosition;
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            float distance = Vector2.Distance(pushEffect.transform.position, freeCell.transform.position);
            // Flight time is duration times distance over flyingSpeed. Example: distance 5 at
            // speed 10 with duration 1 gives 0.5 seconds, and Push(0f) makes it instant.
            LeanTween.move(pushEffect, freeCell.transform.position, duration * (distance / flyingSpeed))
                .setOnComplete(onPushCompleteAction);

            if (onPushAction != null)
            {
                onPushAction();
            }
            if (switchHelpFrame)
            {
                // The help frame switches 0.1 seconds after the flight is due to finish.
                HelpManager.Instance.SwitchToNextFrame(duration * (distance / flyingSpeed) + 0.1f);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Push();
    }
}
