/*
 * Stores named printing shortcuts as Shortcut elements in one XML file in the given folder. Each
 * shortcut holds a Feature child for every feature, with the feature's name and the name of its
 * selected option. Every public method reads the file afresh through Load, and Save and Delete
 * both go through Write, which rewrites the whole file, so only the path is kept between calls.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Vallania.PrinterExtension;
using Vallania.PrinterExtension.Helpers;

namespace Vallania.Printing.Providers
{
    /// <summary>
    /// Printing shortcuts, kept in one XML file: the features' selected options under a name.
    /// </summary>
    public class PrintingShortcutsProvider
    {
        private readonly string path;

        public PrintingShortcutsProvider(string folder)
        {
            path = Path.Combine(folder, "PrintingShortcuts.xml");
        }

        public List<string> Names
        {
            // Takes every child of the root, whatever its element name; a child without a name
            // attribute gives null.
            get { return Load().Elements().Select(shortcut => (string)shortcut.Attribute("name")).ToList(); }
        }

        public void Save(string name, List<PrintSchemaFeatureHelper> features)
        {
            // Saving under an existing name replaces that shortcut and moves it to the end of the
            // file; each helper needs a selected option, or reading its Name throws.
            Write(name, new XElement("Shortcut", new XAttribute("name", name), features.Select(feature =>
                new XElement("Feature", new XAttribute("name", feature.FeatureName), new XAttribute("option", feature.SelectedOption.Name)))));
        }

        public void Apply(string name, List<PrintSchemaFeatureHelper> features)
        {
            // An unknown name gives no elements, so nothing changes. Saved features or options
            // that the ticket doesn't have are skipped, and names compare case-sensitively.
            foreach (XElement saved in Find(Load(), name).Elements())
            {
                PrintSchemaFeatureHelper feature = features.Find(helper => helper.FeatureName == (string)saved.Attribute("name"));
                PrintSchemaOption option = feature?.Options.Find(candidate => candidate.Name == (string)saved.Attribute("option"));
                if (option != null) feature.SelectedOption = option;
            }
        }

        public void Delete(string name)
        {
            Write(name, null);
        }

        /// <summary>
        /// Replaces the shortcut of that name by the one given, or removes it (null).
        /// </summary>
        private void Write(string name, XElement shortcut)
        {
            XElement root = Load();
            // Every match is removed before the new element is added, so the new one can't be
            // removed by its own name; Add ignores null, which is how Delete only removes.
            Find(root, name).Remove();
            root.Add(shortcut);
            root.Save(path);
        }

        private XElement Load()
        {
            // With no file yet the root is empty, so Names is empty until the first Write creates
            // the file.
            return File.Exists(path) ? XElement.Load(path) : new XElement("Shortcuts");
        }

        private static IEnumerable<XElement> Find(XElement root, string name)
        {
            return root.Elements().Where(shortcut => (string)shortcut.Attribute("name") == name);
        }
    }
}
