using System;
using System.Collections.Generic;
using System.Linq;

namespace Beldator.PlayIt
{
/// <summary>
/// A text in several languages.
/// </summary>
[Serializable]
public class LocalizationText
{
    [Serializable]
    public class Localization
    {
        public string text;
        public LocalizationType type;
    }

    /// <summary>
    /// The language texts are shown in.
    /// </summary>
    public static LocalizationType language = LocalizationType.ENG;

    public List<Localization> localizations = new List<Localization>();

    /// <summary>
    /// The entry for the current language, else the first entry's text, else empty.
    /// </summary>
    public string localizedText
    {
        get
        {
            var entry = localizations.Find(x => x.type == language) ?? localizations.FirstOrDefault();
            return entry != null ? entry.text : string.Empty;
        }
    }
}
}
