using System.Collections.Generic;

namespace IXVEVO.Vision.Utils.MgrTran
{
    /// <summary>
    /// SupportedLanguages keys are the language names passed to GetLocalizedContent, and
    /// CultureOverrides maps culture names that have no resources to one of those keys. The
    /// resource names here must match the embedded resource names that TranslationHelper uses.
    /// </summary>
    public static class TranslationData
    {
        /// <summary>
        /// Filename for new content
        /// </summary>
        public const string newContentFileName = "TRStrings.resx";

        /// <summary>
        /// Filename for full content
        /// </summary>
        public const string fullContentFileName = "FullContent.resx";

        /// <summary>
        /// Empty resource
        /// </summary>
        public const string emptyResource = "Data.Empty.resw";

        /// <summary>
        /// Path for loclaized resource
        /// </summary>
        public const string localizedReource = "Resources.TRStrings";

        /// <summary>
        /// Suppoorted Languages 
        /// </summary>
        public static Dictionary<string, string> SupportedLanguages = new Dictionary<string, string> ()
        {   { "ar", "العربية" },
            { "bg", "български" },
            { "cs", "Čeština" },
            { "da", "Dansk" },
            { "de", "Deutsch" },
            { "el", "ελληνικά" },
            { "en", "English" },
            { "es", "Español" },
            { "et", "esti keel" },
            { "fi", "Suomi" },
            { "fr", "Français" },
            { "he", "עברית" },
            { "hr", "Hrvatski" },
            { "hu", "Magyar" },
            { "it", "Italiano" },
            { "ja", "日本語" },
            { "ko", "한국어" },
            { "lt", "Lietuvių kalba" },
            { "lv", "Latviešu valoda" },
            { "nl", "Nederlands" },
            { "no", "Norsk" },
            { "pl", "Polski" },
            { "pt-BR", "Português (Brasil)" },
            { "pt-PT", "Português (Portugal)" },
            { "ro", "Română" },
            { "ru", "Русский язык"},
            { "sk", "Slovenčina" },
            { "sl", "Slovenščina" },
            { "sr", "српски" },
            { "sv", "Svenska" },
            { "th", "ภาษาไทย" },
            { "tr", "Türkçe"},
            { "uk", "Українська"},
            { "zh-CN", "中文(中华人民共和国)"},
            { "zh-TW", "中文(台灣)"}
        };

        /// <summary>
        /// Suported cultures are :
        ///  ar - Arabic
        ///  bg - Bulgarian
        ///  cs - Czech
        ///  da - Danish
        ///  de - German
        ///  el - Greek
        ///  en - English
        ///  es - Spanish
        ///  et - Estonian
        ///  fi - Finnish
        ///  fr - French
        ///  he - Hebrew
        ///  hr - Croatian
        ///  hu - Hungarian
        ///  it - Italian
        ///  ja - Japanese
        ///  ko - Korean
        ///  lt - Lithuanian
        ///  lv - Latvian
        ///  nl - Dutch
        ///  no - Norwegian
        ///  pl - Polish
        ///  pt-BR - Brazilian Portuguese
        ///  pt-PT - European Portuguese
        ///  ro - Romanian
        ///  ru - Russian
        ///  sk - Slovak
        ///  sl - Slovenian
        ///  sr - Serbian
        ///  sv - Swedish
        ///  th - Thai
        ///  tr - Turkish
        ///  uk - Ukrainian
        ///  zh-CN - Simplified Chinese
        ///  zh-TW - Traditional Chinese
        ///  
        /// Not suported cultures. We map them to 
        ///  nb-NO - Norwegian	no
        ///  nn-NO - Norwegian	no
        ///  zh-HK - Chinese (Hong Kong SAR)  zh-TW
        ///  zh-Hans-HK - Chinese (Simplified, Hong Kong SAR)  zh-TW
        ///  zh-Hant-HK - Chinese (Traditional, Hong Kong SAR) zh-TW
        ///  zh-MO - Chinese (Macao SAR)	zh-TW
        ///  
        /// Compat issues. We map them to 
        ///  chinese(simplified	zh-CN
        ///  zh-SG - Chinese (Singapore)	zh-CN
        ///  zh-CHS - Legacy of Chinese	zh-CN
        ///  zh-CHT - Legacy of Chinese	zh-TW
        /// </summary>
        public static Dictionary<string, string> CultureOverrides = new Dictionary<string, string>()
        { { "nb-NO", "no" },
          { "nn-NO", "no" },
          { "zh-HK", "zh-TW" },
          { "chinese(simplified", "zh-CN"},
          { "zh-Hans-HK", "zh-TW" },
          { "zh-Hant-HK", "zh-TW" },
          { "zh-MO", "zh-TW" },
          { "zh-SG", "zh-CN"},
          { "zh-CHS", "zh-CN" },
          { "zh-CHT", "zh-TW" }
      };
    }

}
