using System.Collections.Generic;
using System.ComponentModel;

namespace Vallania.PrinterExtension.Helpers
{
    /// <summary>
    /// One feature of the print ticket, for binding: its options, the selected one, and whether it
    /// is on.
    /// </summary>
    public class PrintSchemaFeatureHelper : INotifyPropertyChanged
    {
        private readonly PrintSchemaFeature feature;

        public PrintSchemaFeatureHelper(PrintSchemaFeature feature)
        {
            this.feature = feature;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The feature's name as the printer reports it, case kept.
        /// </summary>
        public string FeatureName { get { return feature.Name; } }

        public string DisplayName { get { return feature.DisplayName; } }

        public List<PrintSchemaOption> Options { get { return feature.Options; } }

        /// <summary>
        /// Setting it selects the option in the ticket.
        /// </summary>
        public PrintSchemaOption SelectedOption
        {
            get { return feature.SelectedOption; }
            set
            {
                feature.SelectedOption = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        /// <summary>
        /// For a check box: on while the selected option is not the first ("off" options come first).
        /// </summary>
        public bool IsOn
        {
            get { return Options.IndexOf(SelectedOption) > 0; }
            set { if (value != IsOn) SelectedOption = Options[value ? 1 : 0]; }
        }
    }
}
