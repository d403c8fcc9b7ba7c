/*
 * Tests TranslationHelper's pre-build pass, its key check and its reverse lookup, using files in a
 * fresh temporary folder. WriteEnglish creates the English resx that a pass reads, and Values
 * reads back any resx a test inspects. The pass test captures standard output, where untranslated
 * entries are reported as comma-separated lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace IXVEVO.Vision.Utils.MgrTran.Tests
{
    public class TranslationHelperTests
    {
        /// <summary>
        /// Wraps the given data elements in a bare root element, so the file holds only what the
        /// test passes in.
        /// </summary>
        static string WriteEnglish(string folder, string data)
        {
            string path = Path.Combine(folder, "Resources", "TRStrings.en.resx");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "<root>" + data + "</root>");
            return path;
        }

        /// <summary>
        /// Maps each data element's name to its value text; ToDictionary throws if two elements
        /// share a name.
        /// </summary>
        static Dictionary<string, string> Values(string path)
        {
            return XElement.Load(path).Elements("data").ToDictionary(d => d.Attribute("name").Value, d => d.Element("value").Value);
        }

        [Fact]
        public void PassFillsTranslationsAndCollectsContent()
        {
            DirectoryInfo root = Directory.CreateTempSubdirectory();
            string folder = Path.Combine(root.FullName, "proj");
            // Sol_Disc and Sol_Disc2 share one English text; the assertions below expect only the
            // first key in the German file and that text once in FullContent.resx.
            string english = WriteEnglish(folder,
                "<data name=\"Sol_Disc\"><value>Solution: Discovery-ALL</value></data>" +
                "<data name=\"Sol_Disc2\"><value>Solution: Discovery-ALL</value></data>" +
                "<data name=\"Sol_Dis\"><value>Solution: Display Troubleshooting</value></data>" +
                "<data name=\"Greet\"><value>Hello there</value></data>");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                // Output is redirected so the missing-translation lines can be checked; the
                // finally block restores the real writer even when an assertion fails.
                Console.SetOut(output);
                TranslationHelper helper = new TranslationHelper(folder, "test");
                helper.InitializeGlobalContext(root.FullName + "/");
                helper.initializeLocalizedContent();
                foreach (KeyValuePair<string, string> entry in helper.GetResourceStrings(english))
                {
                    helper.Translate(entry.Key, entry.Value);
                }
                helper.ExportNewContent();
                // Known text that the folder's English file lacks is reported as missing.
                Assert.False(helper.Translate("Adv", "Solution: Advisory c07636296"));
            }
            finally
            {
                Console.SetOut(console);
            }

            var german = Values(Path.Combine(folder, "Resources", "TRStrings.de-DE.resx"));
            Assert.Equal(new Dictionary<string, string> { { "Sol_Disc", "Lösung: Erkennung-ALLE" } }, german);
            // Each report line is the name given to the constructor, the culture, the key and the
            // English text.
            Assert.Contains("test,de-DE,Sol_Dis,Solution: Display Troubleshooting", output.ToString().Split(Environment.NewLine));
            Assert.Contains("test,de-DE,Adv,Solution: Advisory c07636296", output.ToString().Split(Environment.NewLine));
            // The parent folder passed to InitializeGlobalContext receives both TRStrings.resx and
            // FullContent.resx.
            Assert.Equal(new[] { "Hello there" }, Values(Path.Combine(root.FullName, "TRStrings.resx")).Values);
            Assert.Equal(new[] { "Solution: Discovery-ALL", "Solution: Display Troubleshooting", "Hello there" },
                Values(Path.Combine(root.FullName, "FullContent.resx")).Values);
            Assert.False(File.Exists(Path.Combine(folder, "Resources", "TRStrings.en-US.resx")));
            // Every written path must use forward slashes only.
            Assert.DoesNotContain(Directory.GetFiles(root.FullName, "*", SearchOption.AllDirectories), f => f.Contains('\\'));
            root.Delete(true);
        }

        [Fact]
        public void KeyWithSpaceStopsThePass()
        {
            TranslationHelper helper = new TranslationHelper(Path.GetTempPath(), "test");
            // Assert.Throws matches the exact type, so a derived exception would fail this test.
            Assert.Throws<Exception>(() => helper.Translate("Gr eet", "Hello there"));
        }

        [Fact]
        public void ReverseLookupKeepsTheFirstOfValuesDifferingInCase()
        {
            DirectoryInfo root = Directory.CreateTempSubdirectory();
            string english = WriteEnglish(root.FullName,
                "<data name=\"Save1\"><value>Save</value></data><data name=\"Save2\"><value>save</value></data>");
            var map = new Dictionary<string, string>();
            new TranslationHelper(root.FullName, "test").PopulateReverseLookupFromXML(english, map);
            // map compares keys case-sensitively, yet only Save to Save1 is expected, so the
            // lookup itself skips the later variant that differs only in case.
            Assert.Equal(new Dictionary<string, string> { { "Save", "Save1" } }, map);
            root.Delete(true);
        }
    }
}
