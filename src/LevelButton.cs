using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A button of the levels dialog: shows its level's saved state and loads the level on a tap
/// unless it is closed.
/// </summary>
public class LevelButton : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Values stored under "LEVEL%03d_STATE"; a missing key reads as closed.
    /// </summary>
    public const int STATE_CLOSED = 0;
    public const int STATE_OPENED = 1;
    public const int STATE_COMPLETED = 2;

    public int levelID;
    public Text numberText;
    public GameObject closedView;
    public GameObject completedView;

    private int _state;

    private void Start()
    {
        EventsManager.Instance.RegisterEventHandler("ChangeLevelState", new EventsManager.Method(OnChangeLevelState));
        ReadState();
        UpdateButtonView();
    }

    public void ReadState()
    {
        _state = PlayerPrefs.GetInt(string.Format("LEVEL{0:D3}_STATE", levelID));
    }

    /// <summary>
    /// An opened level shows only its number; a closed one adds the lock, a completed one the mark.
    /// </summary>
    public void UpdateButtonView()
    {
        numberText.text = levelID.ToString();
        closedView.SetActive(_state == STATE_CLOSED);
        completedView.SetActive(_state == STATE_COMPLETED);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_state != STATE_CLOSED)
        {
            AudioManager.Instance.PlaySound("Tap");
            GameManager.Instance.LoadLevel(levelID);
        }
    }

    private void OnChangeLevelState(EventsManager.IEventArg arg)
    {
        if (((GameManager.ChangeLevelStateArg) arg).levelID == levelID)
        {
            ReadState();
            UpdateButtonView();
        }
    }
}
