// Stand-in for the TinyLocalization plug-in: a KEY=Text table read from Resources/Localization, and the Localize component.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TinyLocalization
{
    public class LocalizationManager
    {
        static LocalizationManager instance;
        public static LocalizationManager Instance { get { if (instance == null) instance = new LocalizationManager(); return instance; } }

        Dictionary<string, string> texts = new Dictionary<string, string>();

        LocalizationManager()
        {
            foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0)
                    texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).TrimEnd('\r');
            }
        }

        // A key missing from the table comes back as itself.
        public string GetLocalizedText(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }

    public class Localize : MonoBehaviour
    {
        // Empty, not null, as Unity's serializer leaves a new component's string field.
        public string key = string.Empty;

        void OnEnable()
        {
            GetComponent<Text>().text = LocalizationManager.Instance.GetLocalizedText(key);
        }
    }
}
