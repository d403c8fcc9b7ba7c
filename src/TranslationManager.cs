using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;
using IXVEVO.Vision.Utils.Logging;

namespace IXVEVO.Vision.Utils.MgrTran
{
    /// <summary>
    /// Content manager for localization
    /// </summary>
    public class TranslationManager
    {
        #region Private Members
        static ILogger logger = new LoggerEngine("IXVEVO.Vision.Utils.MgrTran.TranslationManager");

        /// <summary>
        /// Location of localized resource
        /// </summary>
        private const string localizedReource = "IXVEVO.Vision.Utils.MgrTran.Resources.TRStrings";

        /// <summary>
        /// Current resource manager
        /// This is used for Skins and Language override
        /// </summary>
        private static ResourceManager rsManager = null;

        /// <summary>
        /// Log item. It is "" if no issues.
        /// </summary>
        public static LogItem ResultItem { get; private set; }

        /// <summary>
        /// Resource culrure
        /// </summary>
        private static CultureInfo resourceCulture;
        #endregion

        #region Const

        /// <summary>
        /// Default language.
        /// New content is in en format
        /// </summary>
        private const string defaultLanguage = "en";

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the supported languages.
        /// The actual culture can be extracted from language passed.
        /// For zh-CN and zh-TW we create a directory zh.
        /// For nb-NO and nn-NO we create no directory
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetSupportedLanguages()
        {
            return TranslationData.SupportedLanguages;
        }

        /// <summary>
        /// Returns the Resource Manager for the localized resource
        /// </summary>
        static ResourceManager ResourceManager
        {
            get
            {
                // Creation is lazy; if it throws, rsManager stays null and callers that
                // dereference it will fail.
                if (rsManager == null)
                {
                    try
                    {
                        rsManager = new ResourceManager(localizedReource, Assembly.GetExecutingAssembly());
                    }
                    catch (Exception ex)
                    {
                        ResultItem = logger.Error(900000, "Couldn't create Resource Manager due to " + ex.Message);
                    }
                }
                return rsManager;
            }
        }

        /// <summary>
        /// Sets or returns the resource culture
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }

        /// <summary>
        /// Get localized content
        /// </summary>
        /// <param name="lang">Language/culture</param>
        /// <returns>Dictionary (key, localizable item)</returns>
        public static Dictionary<string, string> GetLocalizedContent(string lang)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            ResourceManager manager = TranslationManager.ResourceManager;
            ResourceSet resourceSet = null;

            try
            {
                // A null or blank lang falls back to the current UI culture.
                if (lang == null || lang.Trim().Length == 0)
                {
                    // tryParents is true, so a culture that has no satellite of its own gives the
                    // set of its nearest parent, down to the neutral (English) resources.
                    resourceSet = manager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
                }
                else
                {
                    resourceSet = manager.GetResourceSet(CultureInfo.CreateSpecificCulture(lang), true, true);
                }


                foreach (DictionaryEntry entry in resourceSet)
                {
                    //Standard resources
                    result.Add(entry.Key.ToString(), entry.Value.ToString());
                }
            }
            catch (Exception ex)
            {
                ResultItem = logger.Error(900000, "Couldn't get localized content to " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Empties the given resource file
        /// </summary>
        /// <param name="path">Path to resource file</param>
        public static void EmptyResourceXMLFile(string path)
        {
            string resxData = "";
            string result = "";
            try
            {
                if (!File.Exists(path))
                {
                    result = "The resource file " + path + " doesn't exist";
                }
                else
                {
                    // The file is overwritten with the empty resx template.
                    resxData = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(TranslationData.emptyResource)).ReadToEnd();
                    File.WriteAllText(path, resxData);
                }

            }
            catch (Exception ex)
            {
                result = "Couldn't empty resource file " + path + " due to " + ex.Message;
            }

            if (result.Length > 0)
            {
                ResultItem = logger.Error(900000, result);
                return;
            }
            return;
        }

        /// <summary>
        /// Add xml node to a given resource file
        /// </summary>
        /// <param name="resourcePath">Resource path</param>
        /// <param name="key">key</param>
        /// <param name="value">value</param>
        public static void AddToXML(string resourcePath, string key, string value)
        {
            XmlDocument doc = new XmlDocument();

            if (!File.Exists(resourcePath))
            {
                // A missing file is only reported here, not created, so the Load that follows
                // fails and is logged.
                EmptyResourceXMLFile(resourcePath);
            }

            try
            {
                doc.Load(resourcePath);
                foreach (XmlNode node in doc.SelectNodes("root/data"))
                {
                    // This matches against the name attribute, in the same way as
                    // TranslationHelper.AddToXML.
                    if (key.Equals(node.Attributes["name"]?.Value))
                    {
                        return;
                    }
                }
                doc.PreserveWhitespace = true;
                XmlNode root = doc.DocumentElement;
                XmlNode data = doc.CreateElement("data");
                XmlAttribute name = doc.CreateAttribute("name");
                name.Value = key;
                data.Attributes.Append(name);
                XmlNode xmlValue = doc.CreateElement("value");
                xmlValue.InnerText = value;
                data.AppendChild(xmlValue);
                root.AppendChild(data);
                doc.Save(resourcePath);

            }
            catch( Exception ex)
            {
                ResultItem = logger.Error(900000, "Couldn't add xml node due to "+ ex.Message);
            }
        }

        /// <summary>
        /// Returns localized content for a list of key/values 
        /// </summary>
        /// <param name="keyVals">Key (token) - value (English)</param>
        /// <returns>Dictionary language, localized key/values</returns>
        public static Dictionary<string, List<KeyValuePair<string, string>>> GetTranslations(List<KeyValuePair<string, string>> keyVals, string workPath)
        {
            Dictionary<string, List<KeyValuePair<string, string>>> result = new Dictionary<string, List<KeyValuePair<string, string>>>();

            foreach (string supportedLanguage in TranslationData.SupportedLanguages.Keys)
            {
                List<KeyValuePair<string, string>> keyValsLoc = new List<KeyValuePair<string, string>>();
                Dictionary<string, string> localContent = GetLocalizedContent(supportedLanguage);
                foreach (KeyValuePair<string, string> keyVal in keyVals)
                {
                    string processedValue = keyVal.Value.ToString();
                    string finalKey = processedValue;
                    // Values are looked up by their English text; text with no translation passes
                    // through unchanged.
                    if(localContent.ContainsKey(processedValue))
                    {
                        finalKey = localContent[processedValue];
                    }
                    keyValsLoc.Add(new KeyValuePair<string, string>(keyVal.Key, finalKey));
                }
                result.Add(supportedLanguage, keyValsLoc);
            }

            return result;
        }

        /// <summary>
        /// Gets string from the resource
        /// </summary>
        /// <param name="messageKey">Key</param>
        /// <returns>Value</returns>
        public static string GetDisplayMessage(string messageKey)
        {
            // A null resourceCulture means the manager uses the current UI culture.
            String result = ResourceManager.GetString(messageKey, resourceCulture);

            if (result == null)        // Attempt default handling if optional language translation not available
            {
                // A null or blank key returns null and not the key itself.
                if (messageKey != null && messageKey.Trim().Length > 0)
                    result = GetDefaultMessage(messageKey);
            }
            return result;
        }


          /// <summary>
          /// Gets default string from the resource suitable when localized is not yet in place
          /// All strings are translatable in the UI. We always show non-supported languages in english
          /// This is for backward compatibility 
          /// </summary>
          /// <param name="messageKey">Key</param>
          /// <returns>Value</returns>
        private static string GetDefaultMessage(string messageKey)
        {
            // The key is returned when no English entry exists, which guarantees a non-null
            // display string.
            string result = messageKey;

            // Get the english token.
            // Key /Value are English
            if (messageKey != null && messageKey.Trim().Length > 0)
            {
                // Get Default English Resource For Given Token Key
                Dictionary<string, string> englishResource = GetLocalizedContent(defaultLanguage);
                if (englishResource != null && englishResource.ContainsKey(messageKey))
                    result = englishResource.GetValueOrDefault(messageKey);
            }

            return result;
        }
        #endregion
    }
}
