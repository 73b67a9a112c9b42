/*
 * Holds the texts shown to the user as constants, some with numbered placeholders for the caller
 * to fill, and maps a control name to its help text through a table of topics. Help walks the
 * topics in order and falls back to the general text when no topic lists the control.
 */
using System;

namespace Vallania.PrinterExtension.Resources
{
    /// <summary>
    /// Texts that the code shows, and the help texts keyed by control name.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Placeholders count from {0}; About takes three values, and the others that have a
        /// placeholder take one.
        /// </summary>
        public const string Title = "{0} Printing Preferences";
        public const string Conflicts = "These settings conflict:{0}\n\nKeep them all the same?";
        public const string SaveAsPrompt = "Save the settings as the printing shortcut:";
        public const string CustomSizePrompt = "Paper size, width x height in {0}:";
        public const string About = "{0} {1}\nPrinter: {2}";
        public const string Inches = "in";
        public const string Millimetres = "mm";
        public const string GeneralHelp = "Right-click a setting for its help.";

        /// <summary>
        /// The controls of each topic, and its help text.
        /// </summary>
        private static readonly string[][] HelpTopics =
        {
            new[] { "lblPrintingShortcuts listPrintingShortcuts btnSettingsSaveAs btnSettingsDelete btnSettingsReset", "A printing shortcut keeps a set of settings under a name; Reset puts back the settings the window opened with." },
            new[] { "lblSCMediaSize cboSCPageMediaSize lblMediaSize cboPageMediaSize btnCustomSizes", "Paper size is the size of the sheets; click its dimensions to switch between inches and millimetres." },
            new[] { "lblSCBorderless cboSCBorderless cboBorderless", "Borderless printing prints to the edges of the paper." },
            new[] { "lblSCPaperType cboSCPageMediaType lblPaperType cboPageMediaType", "Paper type tells the printer what it prints on." },
            new[] { "lblInputBin cboDocumentInputBin", "Paper source is the tray that the paper comes from." },
            new[] { "lblSCPrintOnBothSides cboSCPrintOnBothSides chkPrintOnBothSides chkFlipPagesUp", "Printing on both sides saves paper; manually, you turn the pages over." },
            new[] { "lblSCPagesPerSheet cboSCDocumentNUp lblPagesPerSheet cboDocumentNUp chkNUpBorders txtNUpLayout cboJobPresentationDirection", "Pages per sheet prints several smaller pages on each sheet." },
            new[] { "lblSCBookletLayout cboSCBookletLayout lblBookletLayout cboBookletLayout", "Booklet layout prints two pages on each side, to fold into a book." },
            new[] { "lblSCRGBColor cboSCRGBColor lblPrintInGrayscale cboPrintInGrayscale", "Grayscale prints colors as greys." },
            new[] { "lblSCPrintQuality cboSCResolution cboResolution", "Print quality trades speed for sharpness." },
            new[] { "groupOrientationTextBlock rdoPortrait rdoLandscape", "Orientation prints the page upright or on its side." },
        };

        /// <summary>
        /// Each topic is a pair: a space-separated list of control names, then the text for any of
        /// them. Example: cboSCPageMediaSize is listed in the second topic, so it gets the
        /// paper-size text, the same as lblMediaSize.
        /// </summary>
        public static string Help(string controlName)
        {
            foreach (string[] topic in HelpTopics)
            {
                // Matching is exact and case-sensitive on whole names, so a prefix such as
                // lblMedia matches nothing; a name listed in two topics would get the earlier
                // topic's text. The lists are split again on each call.
                if (Array.IndexOf(topic[0].Split(' '), controlName) >= 0) return topic[1];
            }
            // Reached for any name that no topic lists, and for null, since the split lists never
            // hold null.
            return GeneralHelp;
        }
    }
}
