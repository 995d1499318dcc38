using System;
using UnityEngine;

/// <summary>
/// Asks the player to accept the privacy policy before ads start, and asks again when PrivacySync
/// finds a newer policy online.
/// </summary>
public class PrivacyPolicyDialogController : MonoBehaviour
{
    /// <summary>
    /// The policy version (its dd.MM.yyyy date) the player last accepted; PrivacySync keeps the
    /// current one under "PrivacyPolicy.LocalVersionDate".
    /// </summary>
    private static readonly string ACCEPTED_KEY = "PrivacyPolicy.AcceptedVersionDate";
    private static readonly string CURRENT_KEY = "PrivacyPolicy.LocalVersionDate";

    public GameObject dialog;
    public PrivacySync privacySync;

    private Action _onAgreed;

    /// <summary>
    /// Runs onAgreed once the current version is accepted: at once when it already was.
    /// </summary>
    public void RequestUserAgreement(Action onAgreed)
    {
        _onAgreed = onAgreed;

        privacySync.OnResponse(OnSyncResponse);
        // Check stores the built-in version at once, before its request goes out.
        privacySync.Check();

        if (PlayerPrefs.GetString(ACCEPTED_KEY) == PlayerPrefs.GetString(CURRENT_KEY))
        {
            Agree();
        }
        else
        {
            dialog.SetActive(true);
        }
    }

    /// <summary>
    /// The dialog's accept button.
    /// </summary>
    public void Accept()
    {
        PlayerPrefs.SetString(ACCEPTED_KEY, PlayerPrefs.GetString(CURRENT_KEY));
        PlayerPrefs.Save();
        dialog.SetActive(false);
        Agree();
    }

    private void Agree()
    {
        // The callback runs once; a later re-acceptance only closes the dialog.
        Action onAgreed = _onAgreed;
        _onAgreed = null;
        if (onAgreed != null)
        {
            onAgreed();
        }
    }

    private void OnSyncResponse(PrivacySync.ResponseCode code)
    {
        if (code == PrivacySync.ResponseCode.PrivacyUpdated)
        {
            dialog.SetActive(true);
        }
    }
}
