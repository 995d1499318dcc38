/*
 * Shows and hides the help balloon. Show stops running fades, restores the colours captured in
 * Awake and sets the localized text for a help id. Hide fades the balloon, view and text out over
 * 1 s and deactivates the object when the balloon fade ends. Awake captures the colours and then
 * deactivates the object, so it starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using DG.Tweening;

public class Master : MonoBehaviour
{

    public Text helpLabel;

    public Image balloonImage;
    public Image viewImage;

    public static Master Instance { get; private set; }

    private Color defaultTextColor;
    private Color defaultViewColor;
    private Color defaultBallonColor;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // Captured before any fade, so Show can restore full colour after Hide has faded to zero.
        defaultTextColor = helpLabel.color;
        defaultViewColor = viewImage.color;
        defaultBallonColor = balloonImage.color;
        gameObject.SetActive(false);
    }

    public void Show(string helpID)
    {
        // Fades left running by Hide are stopped, so they neither dim nor deactivate this help.
        balloonImage.DOKill();
        viewImage.DOKill();
        helpLabel.DOKill();
        balloonImage.color = defaultBallonColor;
        viewImage.color = defaultViewColor;
        helpLabel.color = defaultTextColor;
        gameObject.SetActive(true);
        // Looked up on each Show, so the text follows the current language.
        helpLabel.text = LanguageManager.Instance.GetTextValue(helpID);
    }

    public void Hide()
    {
        // The three fades run in parallel; only the balloon's completion deactivates the object.
        balloonImage.DOFade(0, 1f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        viewImage.DOFade(0, 1f);
        helpLabel.DOFade(0, 1f);
    }
}
