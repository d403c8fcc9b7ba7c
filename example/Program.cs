/*
 * Runs the translation pre-build pass over one project folder, then prints look-ups for one
 * language. The folder's English resx entries go through Translate one by one, and
 * ExportNewContent writes the results only if no Translate call threw. Afterwards it prints the
 * language's display name, that language's translations of the same entries, and the display
 * message of each extra key under that culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using IXVEVO.Vision.Utils.MgrTran;

namespace IXVEVO.Vision.Utils.MgrTran.Example
{
    /// <summary>
    /// Runs the pre-build pass over a folder, then looks its entries up in one language.
    /// Usage: example &lt;folder&gt; &lt;language&gt; [key ...]
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // Trailing slashes are trimmed because the paths below are built by appending "/"
            // segments.
            string folder = Path.GetFullPath(args[0]).TrimEnd('/');
            string language = args[1];

            //Pre build pass
            TranslationHelper helper = new TranslationHelper(folder, "example");
            helper.InitializeGlobalContext(Path.GetDirectoryName(folder) + "/");
            helper.initializeLocalizedContent();
            Dictionary<string, string> entries = helper.GetResourceStrings(folder + "/Resources/TRStrings.en.resx");
            try
            {
                foreach (KeyValuePair<string, string> entry in entries)
                {
                    helper.Translate(entry.Key, entry.Value);
                }
            }
            catch (Exception)
            {
                // A failing entry, such as a key containing a space, ends the run with exit code
                // 1, and nothing is exported.
                return 1;
            }
            helper.ExportNewContent();

            //Look-ups
            Console.WriteLine(TranslationManager.GetSupportedLanguages()[language]);
            foreach (KeyValuePair<string, string> entry in TranslationManager.GetTranslations(entries.ToList(), folder)[language])
            {
                Console.WriteLine(entry.Key + " = " + entry.Value);
            }
            TranslationManager.Culture = CultureInfo.CreateSpecificCulture(language);
            foreach (string key in args.Skip(2))
            {
                Console.WriteLine(key + " = " + TranslationManager.GetDisplayMessage(key));
            }
            return 0;
        }
    }
}
