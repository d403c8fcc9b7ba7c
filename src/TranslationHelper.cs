using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Xml.Linq;
using IXVEVO.Vision.Utils.Logging;

namespace IXVEVO.Vision.Utils.MgrTran
{
    /// <summary>
    /// Collects translatable content and fills the resx files of the supported languages
    /// </summary>
    internal class TranslationHelper
    {
        #region Private Members
        static ILogger logger = new LoggerEngine("IXVEVO.Vision.Utils.MgrTran.TranslationHelper");

        /// <summary>
        /// Rsource manager in NEW resource file (TRStrings.resx)
        /// </summary>
        private ResourceManager ResourceMgr = null;

        /// <summary>Culture suported</summary>
        List<CultureInfo> supportedCultures = null;

        /// <summary>
        /// Log item. It is "" if no issues.
        /// </summary>
        public static LogItem ResultItem { get; private set; }

        /// <summary>Project path</summary>
        string projectPath;

        /// <summary>Test name</summary>
        string testName;

        /// <summary>Resource name</summary>
        string resourceName;

        /// <summary>New content Filename</summary>
        string newContentFile = "";

        /// <summary>All translatable content filename</summary>
        string fullContentFile = "";

        /// <summary>Reverse lookup dic (value, key)</summary>
        Dictionary<string, string> reverseLookup = new Dictionary<string, string>();

        /// <summary>New content Filename</summary>
        Dictionary<string, string> newContent = new Dictionary<string, string>();

        /// <summary>All translatable content filename</summary>
        Dictionary<string, string> fullContent = new Dictionary<string, string>();
        #endregion

        #region Constructor
        /// <summary>
        /// TranslationHelper constructor
        /// </summary>
        /// <param name="path">Project path; should point to Resources folder location</param>
        public TranslationHelper(string path, string test, string resource = @"Resources.TRStrings")
        {
            // The other paths are built by appending "/../" to this value, so both content files
            // sit in the parent of the given folder and the value must not end in a separator.
            projectPath = path;
            newContentFile = projectPath+ @"/../TRStrings.resx";
            fullContentFile = projectPath+ @"/../FullContent.resx";
            testName = test;
            // Only the last path segment is kept, so "Resources.TRStrings" stays whole because
            // Path.GetFileName splits on separators and not on dots.
            resourceName = Path.GetFileName(resource);
        }
        #endregion

        #region New resource files create
        /// <summary>
        /// Initializes content files
        /// </summary>
        public void InitializeGlobalContext(string path)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering InitializeGlobalContext()");

            //new content
            EmptyResourceXMLFile(path + "Resources.TRStrings.resx");
            // The first file name is appended to path with no separator and the second with a
            // slash, so path must be given in the form that suits both.
            EmptyResourceXMLFile(path + @"/FullContent.resx");
        }

        /// <summary>
        /// Check if the resource is defined
        /// </summary>
        /// <param name="value">Resource value</param>
        /// <returns>True if defined</returns>
        private bool IsNewContent(string value)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering IsNewContent()");

            bool result = false;

            try
            {
                if(ResourceMgr == null)
                {
                    // Created once and reused for every later IsNewContent call; the base name has
                    // to match the embedded resource name for lookups to find anything.
                    ResourceMgr = new ResourceManager("IXVEVO.Vision.Utils.MgrTran.Resources.TRStrings", Assembly.GetExecutingAssembly());
                }
                // A value counts as new when the invariant-culture set has no entry keyed by that
                // value, which means the English text itself serves as the lookup key.
                if (ResourceMgr.GetResourceSet(CultureInfo.CreateSpecificCulture(""), true, false).GetString(value) == null)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ResultItem = logger.Error(900000, "Couldn't check if it is new content due to " + ex.Message);
                // When the check fails, the value is treated as new, so the caller takes the
                // AddNewContent path and not the translation path.
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Add resource to new resource an full resource files
        /// </summary>
        /// <param name="key">Resource key</param>
        /// <param name="value">Resource value</param>
        private bool AddNewContent(string key, string value)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering AddNewContent()");

            bool result = true;

            //Add it to new resources
            try
            {
                // Dictionary.Add throws on a duplicate key, so a key seen a second time is logged
                // and the method returns false, while the first value is kept.
                newContent.Add(key, value);
            }
            catch (Exception ex)
            {
                ResultItem = logger.Error(900000, "Couldn't add new content due to " + ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Add resource to new resource file.
        /// </summary>
        /// <param name="key">Resource key</param>
        /// <param name="value">Resource value</param>
        private bool AddToFullContent(string key, string value)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering AddToFullContent()");

            bool result = true;

            try
            {
                // A repeated key fails here in the same way; Translate ignores this result and
                // carries on.
                fullContent.Add(key, value);
            }
            catch (Exception ex)
            {
                ResultItem = logger.Error(900000, "Couldn't add to full content due to " + ex.Message);
                result = false;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Returns the list with the supported cultures by resource file.
        /// </summary>
        /// <returns></returns>
        List<CultureInfo> GetCultures()
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering GetCultures()");

            // Cultures are probed only once per instance; later calls reuse the cached list, even
            // when a probe earlier found nothing.
            if (supportedCultures != null)
            {
                return supportedCultures;
            }

            supportedCultures = new List<CultureInfo>();
            string rslt = "";

            //Resource reader
            ResourceManager rscMan = new ResourceManager("IXVEVO.Vision.Utils.MgrTran.Resources.TRStrings", Assembly.GetExecutingAssembly());
            foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                // An empty name is skipped, which leaves out the invariant culture; en-US is also
                // left out of the translation targets.
                if (ci.ToString().Length > 0 && 
                        !ci.Equals(CultureInfo.CreateSpecificCulture("en-US")))
                {
                    try
                    {
                        //check if there is resource xml for culture
                        if (rscMan.GetResourceSet(ci, true, false) != null)
                        {
                            logger.Dbg3(800000 + RtnCMgrTrans.Code, "CULTURE: " + ci.NativeName + " : " + ci.EnglishName + " : " + ci.Name);
                            supportedCultures.Add(ci);
                        }
                    }
                    catch (CultureNotFoundException ex)
                    {
                        rslt = "Couldn't find the culture " + ci.Name + " due to " + ex.Message;
                    }
                }
            }

            // rslt holds only the last error message; found cultures are logged at debug level.
            if(rslt.Length>0)
            {
                ResultItem = logger.Error(900000, rslt);
            }

            return supportedCultures;
        }

        /// <summary>
        /// Preload reverse lookup table from the en.resx XML file localized resource.
        /// </summary>
        public void initializeLocalizedContent()
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering initializeLocalizedContent()");

            //Preload reverse lookup table from the en.resx XML file localized resource
            resourceName = "TRStrings.en.resx";
            // The reverse lookup maps English text to its key; AddLocalizedString reports text
            // that is not in this file as missing, under the caller's key.
            PopulateReverseLookupFromXML(projectPath + @"/Resources/" + resourceName, reverseLookup);

            //New content
            ImportContent(newContentFile);
            ImportContent(fullContentFile);

            //Check existing strings
            foreach (CultureInfo ci in GetCultures())
            {
                // Every supported culture's resx is reset to the empty template before Translate
                // fills it again, so entries from earlier runs are dropped.
                resourceName = "TRStrings." + ci.ToString() + ".resx";

                string localResource = projectPath + @"/Resources/" + resourceName;

                //Initialize culture resource
                EmptyResourceXMLFile(localResource);
            }
        }

        /// <summary>
        /// Add a localized content item
        /// </summary>
        /// <param name="key">Resource key</param>
        /// <param name="value">Value</param>
        private bool AddLocalizedString(string key, string value)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering AddLocalizedString()");

            bool foundAll = true;
            //Check existing strings in all cultures
            foreach (CultureInfo ci in GetCultures())
            {
                resourceName = "TRStrings." + ci.ToString() + ".resx";

                //File that should contain the new resource
                string microContentFile = testName + "," + ci.ToString() + "," + reverseLookup.GetValueOrDefault(value, key) + "," + value;

                string localResource = projectPath + @"/Resources/" + resourceName;

                try
                {
                    // GetResourceSet can return null and GetString can return null; either one, or
                    // a missing reverse lookup, lands in the catch and is reported as missing.
                    string localValue = new ResourceManager("IXVEVO.Vision.Utils.MgrTran.Resources.TRStrings", Assembly.GetExecutingAssembly()).GetResourceSet(ci, true, false).GetString(value);
                    if (localValue.Length != 0)
                    {
                        AddToXML(localResource, reverseLookup[value], localValue);
                    }
                    else
                    {
                        Console.WriteLine(microContentFile);
                        foundAll = false;
                    }
                }
                catch
                {
                    Console.WriteLine(microContentFile);
                    foundAll = false;
                }
            }
            return foundAll;
        }

        /// <summary>
        /// Add the translated value to the given resource file
        /// </summary>
        /// <param name="value">Value</param>
        public void AddToXML(string resourcePath, string key, string value)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering AddToXML()");

            XmlDocument doc = new XmlDocument();
            doc.Load(resourcePath);
            foreach (XmlNode node in doc.SelectNodes("root/data"))
            {
                // A node is skipped when a data entry of that name already exists.
                if (key.Equals(node.Attributes["name"]?.Value))
                {
                    return;
                }
            }
            // This is set only after Load, so whitespace from the original file is not kept, and
            // only the saved output is affected.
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

        /// <summary>
        /// Empties a resource file
        /// </summary>
        /// <param name="path">Path to resource file</param>
        public void EmptyResourceXMLFile(string path)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering EmptyResourceXMLFile()");

            // The template comes from an embedded manifest resource; if that name does not resolve
            // the stream is null and CopyTo throws.
            using (Stream fileStreamIn = this.GetType().Assembly.GetManifestResourceStream(TranslationData.emptyResource))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // FileMode.Create truncates an existing file, so any content already in it is
                // lost.
                using (Stream fileStreamOut = File.Open(path, FileMode.Create))
                {
                    fileStreamIn.CopyTo(fileStreamOut);
                }
            }

        }

        /// <summary>
        /// Empties a resource file (for compatibility with older frameworks).
        /// </summary>
        /// <param name="resourcename">Path to resource file</param>
        private void EmptyResource(string resourcename)
        {
            //Compat
            ResourceWriter resourceWriter = new ResourceWriter(resourcename);
            resourceWriter.Close();
        }

        /// <summary>
        /// Populate the reverse lookup Dictionary needed to match the string to its translation id
        /// </summary>
        /// <param name="XmlFile">XML file containing the strings to be matched</param>
        /// <param name="map">the dictionary to fill</param>
        public void PopulateReverseLookupFromXML(string XmlFile, Dictionary<string, string> map)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering PopulateReverseLookupFromXML()");

            Dictionary<string, string> usedValues = new Dictionary<string, string>(); // translation values being used
            map.Clear();

            // Only direct data children of the root are read, and each one needs a name attribute
            // and a value element or it throws.
            var rdr = from el in XElement.Load(XmlFile).Elements("data") select el;
            foreach (XElement elem in rdr)
            {
                string name = elem.Attribute("name").Value;
                string value = elem.Element("value").Value;
                // Duplicates are found by ignoring case, so "Save" and "save" map to the first key
                // and the second is only printed.
                if (usedValues.ContainsKey(value.ToLower()))
                {
                    // duplicate
                    Console.WriteLine("Value already defined:" + value);
                }
                else
                {
                    usedValues.Add(value.ToLower(), value);
                    map.Add(value, name);
                }
            }
        }


        /// <summary>
        /// Adds new content or updates compiled resources
        /// </summary>
        /// <param name="key">Resource key</param>
        /// <param name="value">Resource value</param>
        /// <returns>True if everything is fine</returns>
        public bool Translate(string key, string value)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering Translate()");

            // Keys with spaces stop the build with an exception, before any content is recorded.
            if (key.Contains(" "))
            {
                Console.WriteLine("Invalid key syntax for name:'" + key + "'. No spaces allowed in key.");
                Console.WriteLine("Program failed. Please fix issues and run again.");
                throw new System.Exception("Pre build failed!");
            }

            //Add everything
            AddToFullContent(key, value);

            // New text is collected for export; text that is already known is resolved against
            // each culture's translations.
            if (IsNewContent(value))        //Brand new content
            {
                return AddNewContent(key, value);
            }

            return AddLocalizedString(key, value);
        }

        /// <summary>
        /// Adds the complete resource dictionary to TRStrings.resx file
        /// </summary>
        public void ExportNewContent()
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering ExportNewContent()");

            foreach (KeyValuePair<string, string> content in newContent)
            {
                // content.Value is passed as both name and value, so the exported files are keyed
                // by English text and not by the caller's key.
                AddToXML(newContentFile, content.Value, content.Value);
            }

            foreach (KeyValuePair<string, string> content in fullContent)
            {
                AddToXML(fullContentFile, content.Value, content.Value);
            }
        }

        /// <summary>
        /// Extracts resource strings to dictionary
        /// </summary>
        /// <param name="path">Resource path</param>
        /// <returns>(ResourceKey, Resource) Dicitionary</returns>
        public Dictionary<string, string> GetResourceStrings(string path)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering GetResourceStrings()");

            Dictionary<string, string> cResult = new Dictionary<string, string>();
            var rdr = from el in XElement.Load(path).Elements("data") select el;
            foreach (XElement elem in rdr)
            {
                string name = elem.Attribute("name").Value;
                string value = elem.Element("value").Value;
                cResult.Add(name, value);
            }

            return cResult;
        }

        /// <summary>
        /// Adds content to global resource file
        /// </summary>
        /// <param name="contentFile">Full or new content</param>
        private void ImportContent(string contentFile)
        {
            logger.Dbg3(800000 + RtnCMgrTrans.Code, "Entering ImportContent()");
            
            if (!File.Exists(contentFile))
            {
                EmptyResourceXMLFile(contentFile);
                return;
            }

            var rdr = from el in XElement.Load(contentFile).Elements("data") select el;
            foreach (XElement elem in rdr)
            {
                string name = elem.Attribute("name").Value;
                // The values read here are not stored anywhere, so importing has no effect beyond
                // the create-if-missing branch.
                string value = elem.Element("value").Value;
            }
        }

    }
}
