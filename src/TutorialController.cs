using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SmartLocalization;

/// <summary>
/// Single tutorial popup that runs a callback once it hides.
/// </summary>
public class TutorialController : MonoBehaviour
{
    public static TutorialController Instance {
        get {
            // Found lazily at "Interface/Tutorial", which must exist with this component when
            // first used.
            if (_instance == null) {
                _instance = GameObject.Find("Interface/Tutorial").GetComponent<TutorialController>();
            }

            return _instance;
        }
    }

    private static TutorialController _instance;

    public CanvasGroup contentGroup;

    public Text message;
    public Text continueButton;

    private Action _onHideAction;

    public void ShowMessage(string translationKey, Action onHideAction) {
        // The tutorial never shows on top of visible help, and in that case the callback is not
        // stored.
        if (HelpManager.Instance.HelpVisible()) {
            return;
        }

        // Completing running fades first stops an old fade-out from hiding the new message; it
        // runs before the new callback is stored, so an old fade-out runs only the old callback.
        contentGroup.DOKill(true);

        _onHideAction = onHideAction;

        message.text = LanguageManager.Instance.GetTextValue(translationKey);
        continueButton.text = LanguageManager.Instance.GetTextValue("Tutorial.Continue");

        contentGroup.gameObject.SetActive(true);
        contentGroup.alpha = 0;
        contentGroup.DOFade(1, 0.3f);
    }

    public void HideMessage() {
        HideMessage(false);
    }

    public void HideMessage(bool fast) {
        // With complete set, an unfinished fade-out runs its OnComplete right away; the callback
        // is cleared as it runs, so it runs once.
        contentGroup.DOKill(true);

        if (fast) {
            OnHidden();
        } else {
            contentGroup.DOFade(0, 0.3f).OnComplete(() => {
                OnHidden();
            });
        }
    }

    public void Reset() {
        // Clearing first means hiding during reset runs no callback.
        _onHideAction = null;
        OnHidden();
    }

    private void OnHidden() {
        contentGroup.gameObject.SetActive(false);

        Action onHideAction = _onHideAction;
        _onHideAction = null;
        if (onHideAction != null) {
            onHideAction();
        }
    }
}
