using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the text of its key in the current language on the Text beside it.
/// </summary>
[RequireComponent(typeof(Text))]
public class MultilangLabel : MonoBehaviour
{
    public string key;

    private void Start()
    {
        // Registers itself and shows its text at once, since a label that starts late missed the
        // last language change.
        GameManager.Instance.RegisterMultilanguageLabel(this);
        OnLanguageChanged();
    }

    public void OnLanguageChanged()
    {
        GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(key);
    }
}
