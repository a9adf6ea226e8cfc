// Stands in for the Localization tools the game uses (Localization.LocalizationManager).
// A plain stand-in, not the real package: it only picks the language from the system culture.
using System.Globalization;
using UnityEngine;

namespace Localization
{
    public static class LocalizationManager
    {
        public static void Initialize()
        {
            string name = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            string language = string.IsNullOrEmpty(name) || name == "iv" ? "en" : name;
            Debug.Log("Localization: language " + language);
        }
    }
}
