/*
 * Tests the static TranslationManager and the TRStrings resource class: display look-ups that
 * follow the culture, per-language content, translation into every supported language, and the
 * resx editing helpers. Tests that change Culture set it back to null in finally, and error
 * reporting is checked by whether ResultItem is replaced by a new object.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using IXVEVO.Vision.Utils.MgrTran.Resources;
using Xunit;

// TranslationManager and TRStrings keep their culture and last error in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXVEVO.Vision.Utils.MgrTran.Tests
{
    public class TranslationManagerTests
    {
        [Fact]
        public void DisplayStringsFollowTheCultureAndFallBackToEnglishThenTheKey()
        {
            // With no culture set, look-ups return English.
            Assert.Equal("Cancel", TranslationManager.GetDisplayMessage("Info_Cancel"));
            Assert.Equal("Device Name", TRStrings.Label_Device_Name);
            try
            {
                TranslationManager.Culture = CultureInfo.CreateSpecificCulture("de");
                // TRStrings keeps its own Culture, so both are set.
                TRStrings.Culture = CultureInfo.CreateSpecificCulture("de");
                Assert.Equal("Abbrechen", TranslationManager.GetDisplayMessage("Info_Cancel"));
                Assert.Equal("Firmware", TranslationManager.GetDisplayMessage("Label_Firmware"));
                Assert.Equal("Schließen", TRStrings.Label_Close);
                // The expected value is the English text, showing the fallback to English where
                // German has none.
                Assert.Equal("Model", TRStrings.Lable_Model);
                // An unknown key comes back unchanged, while a blank key yields null.
                Assert.Equal("No_Such_Key", TranslationManager.GetDisplayMessage("No_Such_Key"));
                Assert.Null(TranslationManager.GetDisplayMessage(" "));
            }
            finally
            {
                TranslationManager.Culture = null;
                TRStrings.Culture = null;
            }
        }

        [Fact]
        public void LocalizedContentHoldsOnlyThatLanguage()
        {
            Dictionary<string, string> german = TranslationManager.GetLocalizedContent("de");
            // The table maps English text to translated text and holds only texts that have a
            // German translation.
            Assert.Equal("Lösung: Erkennung-ALLE", german["Solution: Discovery-ALL"]);
            Assert.DoesNotContain("Solution: Display Troubleshooting", german.Keys);
            Assert.Equal(146, TranslationManager.GetLocalizedContent("en").Count);

            // Chinese has no satellite and falls back to the neutral English resources.
            Assert.Equal(146, TranslationManager.GetLocalizedContent("zh").Count);

            var before = TranslationManager.ResultItem;
            // An invalid culture name yields an empty table and replaces ResultItem, which NotSame
            // detects by reference.
            Assert.Empty(TranslationManager.GetLocalizedContent("not a culture"));
            Assert.NotSame(before, TranslationManager.ResultItem);
        }

        [Fact]
        public void TranslationsCoverEverySupportedLanguage()
        {
            var keyVals = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Sol_Disc", "Solution: Discovery-ALL"),
                new KeyValuePair<string, string>("Sol_Dis", "Solution: Display Troubleshooting"),
            };
            // The result is keyed by language code, with one entry per supported language, and
            // each list keeps the input order, falling back to the English value where a text has
            // no translation.
            var result = TranslationManager.GetTranslations(keyVals, Path.GetTempPath());

            Assert.Equal(35, result.Count);
            Assert.Equal(new[] { "Lösung: Erkennung-ALLE", "Solution: Display Troubleshooting" }, result["de"].Select(kv => kv.Value));
            // The French list equals the input, so neither text has a French translation.
            Assert.Equal(keyVals, result["fr"]);
        }

        [Fact]
        public void EmptiedResourceTakesEntriesOnceEach()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "<root><data name=\"Old\"><value>Old text</value></data></root>");
                // Emptying removes every data element.
                TranslationManager.EmptyResourceXMLFile(path);
                Assert.Empty(XElement.Load(path).Elements("data"));

                TranslationManager.AddToXML(path, "Greet", "Hello there");
                TranslationManager.AddToXML(path, "Bye", "Goodbye");
                // A second Greet is ignored, while the key Goodbye is added even though it matches
                // an existing value, so duplicates are judged by key; entries are appended in call
                // order.
                TranslationManager.AddToXML(path, "Greet", "Hi");
                TranslationManager.AddToXML(path, "Goodbye", "Farewell");
                Assert.Equal(new[] { "Hello there", "Goodbye", "Farewell" }, XElement.Load(path).Elements("data").Select(d => d.Element("value").Value));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AddingToAMissingResourceReportsAndCreatesNothing()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".resx");
            var before = TranslationManager.ResultItem;
            // Adding to a missing file creates nothing and reports through a new ResultItem.
            TranslationManager.AddToXML(path, "Greet", "Hello there");
            Assert.False(File.Exists(path));
            Assert.NotSame(before, TranslationManager.ResultItem);
        }
    }
}
