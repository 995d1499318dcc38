// Stand-in for SmartLocalization's LanguageManager: reads "key=value" language files from the game's Resources/Languages.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager _instance;

        public static LanguageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LanguageManager();
                }

                return _instance;
            }
        }

        public event Action<LanguageManager> OnChangeLanguage;

        /// <summary>
        /// The code of the language in use, such as "en-US"; null before the first change.
        /// </summary>
        public string LoadedLanguage { get; private set; }

        private Dictionary<string, string> _texts = new Dictionary<string, string>();

        /// <summary>
        /// Loads Resources/Languages/&lt;code&gt;.txt, one "key=value" a line; a code without a file
        /// keeps the current language.
        /// </summary>
        public void ChangeLanguage(string code)
        {
            TextAsset file = Resources.Load<TextAsset>("Languages/" + code);
            if (file == null)
            {
                Debug.Log("No language file for " + code);
                return;
            }

            _texts.Clear();
            foreach (string line in file.text.Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    _texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r');
                }
            }

            LoadedLanguage = code;
            if (OnChangeLanguage != null)
            {
                OnChangeLanguage(this);
            }
        }

        /// <summary>
        /// Null for a key the language does not have.
        /// </summary>
        public string GetTextValue(string key)
        {
            string text;
            return key != null && _texts.TryGetValue(key, out text) ? text : null;
        }

        internal static void ResetAll()
        {
            _instance = null;
        }
    }
}
