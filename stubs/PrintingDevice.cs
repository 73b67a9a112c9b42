// Stand-in for the printer and its driver. The printer is described by a plain XML file (see
// SamplePrinter.xml): its name, the features and options that the driver reports, and the selected
// option of each, which are the user's saved preferences. Save writes the selections and the
// option sizes (a custom paper size) back to that file.
using System.Collections.Generic;
using System.Xml.Linq;
using Vallania.PrinterExtension;

namespace Vallania.Printing.PrintingDevice
{
    public class Printer
    {
        private readonly string path;
        private readonly XDocument document;
        private readonly Dictionary<PrintSchemaOption, XElement> elements = new Dictionary<PrintSchemaOption, XElement>();

        public Printer(string path)
        {
            this.path = path;
            document = XDocument.Load(path);
            Name = (string)document.Root.Attribute("name");
            foreach (XElement featureElement in document.Root.Elements("Feature"))
            {
                PrintSchemaFeature feature = new PrintSchemaFeature { Name = (string)featureElement.Attribute("name"), DisplayName = (string)featureElement.Attribute("displayName") };
                foreach (XElement element in featureElement.Elements("Option"))
                {
                    PrintSchemaOption option = new PrintSchemaOption
                    {
                        Name = (string)element.Attribute("name"),
                        DisplayName = (string)element.Attribute("displayName"),
                        WidthInMicrons = (int?)element.Attribute("width") ?? 0,
                        HeightInMicrons = (int?)element.Attribute("height") ?? 0,
                        PagesPerSheet = (int?)element.Attribute("pages") ?? 1,
                        Constrained = (bool?)element.Attribute("constrained") ?? false,
                    };
                    elements[option] = element;
                    feature.Options.Add(option);
                    if ((bool?)element.Attribute("selected") == true) feature.SelectedOption = option;
                }
                feature.SelectedOption = feature.SelectedOption ?? feature.Options[0];
                Features.Add(feature);
            }
        }

        public string Name { get; }
        public List<PrintSchemaFeature> Features { get; } = new List<PrintSchemaFeature>();

        public void Save()
        {
            foreach (PrintSchemaFeature feature in Features)
            {
                foreach (PrintSchemaOption option in feature.Options)
                {
                    XElement element = elements[option];
                    element.SetAttributeValue("selected", option == feature.SelectedOption ? "true" : null);
                    if (option.WidthInMicrons > 0) element.SetAttributeValue("width", option.WidthInMicrons);
                    if (option.HeightInMicrons > 0) element.SetAttributeValue("height", option.HeightInMicrons);
                }
            }
            document.Save(path);
        }
    }
}
