using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>Provides syncing with onling privacy policy storage.</summary>
public class PrivacySync : MonoBehaviour{
    /// <summary>Response code of privacy policy check.</summary>
    public enum ResponseCode {
        /// <summary>Request falied due to network connectivity problems.</summary>
        NetworkError,
        /// <summary>Failed to find verison date on the response source.</summary>
        VersionNotFound,
        /// <summary>Local privacy is successfully updated.</summary>
        PrivacyUpdated,
        /// <summary>Local privacy policy is uptodate and unchanged.</summary>
        PrivacyNotChanged
    }

    /// <summary>Key inside the 'PlayerPrefs' where version is stored.</summary>
    readonly string PREFERENCES_KEY = "PrivacyPolicy.LocalVersionDate";
    /// <summary>Hardcoded default version date of privacy policy.</summary>
    readonly DateTime INTEGRATED_PRIVACY_DATE = new DateTime(2018, 5, 25);
    /// <summary>Source URL of version reference.</summary>
    [SerializeField] string URL = "https://proteygames.github.io/";
    /// <summary>Defines the pattern of version search. MUST define a single group.
    /// This group has to consist of three numbers - day, month, year in dd.MM.yyyy</summary>
    readonly string VERSION_PATTERN = @"<p>Last updated: (\d{2}\.\d{2}\.\d{4})</p>";

    /// <summary>Event subscribers that a handling response of the check.</summary>
    Action<ResponseCode> _onResponseHandler = (ResponseCode result) => {};

    /// <summary>Subscribes a callback to the event that is calling at the end of the check</summary>
    /// <param name="handler">Method that is going to be called at the end of the check.</param>
    public void OnResponse(Action<ResponseCode> handler) {
        // Rejected because the handler is invoked without a null check.
        if (handler == null) {
            throw new Exception("Handler can't be null.");
        }

        _onResponseHandler += handler;
    }

    /// <summary>Checks privacy policy changes in the online source and updates the defaults version if they are found.</summary>
    public void Check() {
        // Raises the stored date to the built-in date first, so the later comparison always has a
        // parsable stored value.
        UpdateDefaults();
        StartCoroutine(LoadContent());
    }

    private void UpdateDefaults() {
        // A missing key counts as 01.01.2000, which is always below the built-in date, so it gets
        // the built-in value.
        if (StringToDate(PlayerPrefs.GetString(PREFERENCES_KEY, "01.01.2000")).Date < INTEGRATED_PRIVACY_DATE.Date) {
            PlayerPrefs.SetString(PREFERENCES_KEY, DateToString(INTEGRATED_PRIVACY_DATE));
            PlayerPrefs.Save();
        }
    }

    private IEnumerator LoadContent() {
        UnityWebRequest request = UnityWebRequest.Get(URL);

        yield return request.SendWebRequest();

        // HTTP errors report as NetworkError, the same as failed connections.
        if (request.isNetworkError || request.isHttpError) {
            _onResponseHandler(ResponseCode.NetworkError);
        } else if (request.responseCode == 200) {
            var content = request.downloadHandler.text;
            var version = Regex.Match(content, VERSION_PATTERN);
            
            // Group 1 is the first capture group, since group 0 is the whole match.
            if (version.Success && version.Groups.Count >= 1) {
                var dateString = version.Groups[1].ToString();
                // The pattern takes only dd.MM.yyyy, so a date in another format is VersionNotFound.
                var date = StringToDate(dateString);

                // The stored date only moves forward; an equal or older page date reports
                // PrivacyNotChanged.
                if (StringToDate(PlayerPrefs.GetString(PREFERENCES_KEY)).Date < date.Date) {
                    PlayerPrefs.SetString(PREFERENCES_KEY, dateString);
                    PlayerPrefs.Save();
                    _onResponseHandler(ResponseCode.PrivacyUpdated);
                } else {
                    _onResponseHandler(ResponseCode.PrivacyNotChanged);
                }
            } else {
                _onResponseHandler(ResponseCode.VersionNotFound);
            }
        } else {
            _onResponseHandler(ResponseCode.NetworkError);
        }

        request.Dispose();
    }

    private string DateToString(DateTime date) {
        // Writes the same dd.MM.yyyy form that StringToDate parses, for example "25.05.2018".
        return String.Format ("{0:D2}.{1:D2}.{2:D4}", date.Day, date.Month, date.Year);
    }

    private DateTime StringToDate(string date) {
        return DateTime.ParseExact(date, "dd.MM.yyyy", null);
    }
}
