/*
 * Shows a WPF preferences window for the print ticket that arrives with a
 * PrinterExtensionEventArgs. Each ticket feature is wrapped in a PrintSchemaFeatureHelper, and the
 * helpers are bound two-way to combo boxes and check boxes found by feature name. Any change to a
 * helper redraws a scaled page preview. The constructor loads the markup, and the markup loader
 * calls Connect to fill the control fields and hook up handlers; Window_Initialized_1 then builds
 * the helpers, and Loaded sets the orientation radios and the N-up borders box by hand. OK runs an
 * asynchronous validation and then commits the ticket and completes the request, while Cancel or
 * closing the window cancels it; requestEnded keeps Closing from cancelling a request that was
 * already ended.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Vallania.PrinterExtension;
using Vallania.PrinterExtension.Helpers;
using Vallania.PrinterExtension.Resources;
using Vallania.Printing.PrintingDevice;
using Vallania.Printing.Providers;
using SystemColors = System.Windows.SystemColors;
using RadioButton = System.Windows.Controls.RadioButton;
using Binding = System.Windows.Data.Binding;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;
using Brushes = System.Windows.Media.Brushes;

using System.Management.Automation;
using System.Collections.Concurrent;
using System.Windows.Threading;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Windows.Input;

namespace PrinterExtensionDesktop
{
    /// <summary>
    /// Main Preferences class for the printer extension.
    /// </summary>
    public partial class DesktopPrintPreference : Window, INotifyPropertyChanged, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Each predicate compares a wrapped feature's FeatureName with one exact name using
        /// ordinal, case-sensitive string equality. They are passed to List.Find and Exists, and
        /// through Bind, Select, SetOn, IsOn and IsSelected, so a feature missing from the ticket
        /// yields null or false instead of throwing.
        /// </summary>
        private static bool IsPageOutputQualityFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "PageOutputQuality"; }
        private static bool IsPageOutputColorFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "PageOutputColor"; }
        private static bool IsJobPageOrderFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "JobPageOrder"; }
        private static bool IsPageMediaSizeFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "PageMediaSize"; }
        private static bool IsPageMediaTypeFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "PageMediaType"; }
        private static bool IsJobInputBinFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "JobInputBin"; }
        /// <summary>
        /// Matches only "JobDuplexAllDocumentsContiguously". A ticket without a feature of exactly
        /// that name leaves both duplex combo boxes disabled by Bind.
        /// </summary>
        private static bool IsJobDuplexFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "JobDuplexAllDocumentsContiguously"; }
        /// <summary>
        /// Tests the same name as IsDocumentNUpLayoutFeature, so both find the same helper. This
        /// one is used for binding and for the booklet rule in cboSCDocumentNUp_SelectionChanged;
        /// the other is used by UpdatePreview to get the page count.
        /// </summary>
        private static bool IsDocumentNUpFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "DocumentNUp"; }
        private static bool IsManualDuplexFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "JobHPPrintOnBothSidesManually"; }
        private static bool IsPageBlackTextFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "PageBlackText"; }
        private static bool IsPageOrientationFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "PageOrientation"; }
        private static bool IsDocumentNUpLayoutFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "DocumentNUp"; }
        private static bool IsDocumentBindingFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "DocumentBinding"; }
        private static bool IsJobPresentationDirectionFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "JobPresentationDirection"; }
        private static bool IsJobNUpBordersFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "JobNUpBorders"; }
        private static bool IsJobFlipPageUpFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "JobFlipPageUp"; }
        private static bool IsPageBorderlessFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "PageBorderless"; }
        private static bool IsDocumentPageRangesFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "DocumentPageRanges"; }
        private static bool IsRltFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "JobHPRlt"; }
        private static bool IsMaxDpiFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "JobHPMaxDpi"; }
        private static bool IsDocumentMarginsFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "DocumentMargins"; }
        private static bool IsDocumentTintTestingFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "DocumentTintTesting"; }
        private static bool IsPageResolutionFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "PageResolution"; }
        private static bool IsRasterCompressionFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "JobRasterCompression"; }
        private static bool IsPagePosterFeature(PrintSchemaFeatureHelper node) { return node.FeatureName == "PagePoster"; }

        #region Fields

        /// <summary>
        /// Every element field is assigned exactly once by Connect while InitializeComponent loads
        /// the markup, so none of them can be used in the constructor before that call returns.
        /// UpdatePreview writes to pageGrid, NUpGrid, bookletGrid, posterGrid, envelopeGrid and
        /// boundingRect from this list.
        /// </summary>
        internal Grid MainGrid, previewPane, pageGrid, clipGrid, bookletGrid, gridBookletUp, gridBookletDown, gridBookletLeft, gridBookletRight,
            NUpGrid, spiralVGrid, SpiralVContentGrid, spiralHGrid, SpiralHContentGrid, paperGrid, contentGrid, captionGrid, pictGrid, envelopeGrid,
            posterGrid, ShortCutsGrid, PaperGrid, FinishingGrid, OthersGrid;
        internal ColumnDefinition SettingsPane;
        internal ValidationModalDialog ValidationModalDialog;
        internal Border boundingBorder;
        /// <summary>
        /// RedBar, GreenBar and BlueBar are refilled on every preview redraw: in their own colours
        /// for a colour selection, in three greys otherwise. boundingRect is hidden when borderless
        /// printing is on.
        /// </summary>
        internal System.Windows.Shapes.Rectangle wmBookletUp, wmBookletDown, wmBookletLeft, wmBookletRight, RedBar, GreenBar, BlueBar, wmRect, boundingRect;
        internal Line dashBookletHorizontal, dashBookletVertical;
        internal StackPanel descPane, stBorderless, stColorlok;
        internal TextBlock txtBookletUp, txtBookletDown, txtBookletLeft, txtBookletRight, txtPreviewCaption, descStr2, txtManualDuplex,
            lblPrintingShortcutsDesc, txtSCPaperDim, txtPaperDim, groupOrientationTextBlock;
        internal TabItem ShortCutsTab, PaperTab, LayoutTab, AdvancedTab, OtherTab;
        internal GroupBox groupPaperOptions, groupBorderless, groupPrintQuality, groupColorOptions, groupDocumentOptions, groupOrientation,
            groupAdvanced, groupPoster;
        internal Label lblPrintingShortcuts, lblSCMediaSize, lblSCBorderless, lblSCPaperType, lblSCPrintOnBothSides, lblSCPagesPerSheet,
            lblSCBookletLayout, lblSCRGBColor, lblSCPrintQuality, lblMediaSize, lblInputBin, lblPaperType, lblPrintInGrayscale, lblBookletLayout,
            lblPagesPerSheet, txtNUpLayout, LblPagestoprint, LblPreserveLayout, LblTintTesting, LblRasterCompression;
        internal ListBox listPrintingShortcuts;
        internal Button btnSettingsSaveAs, btnSettingsDelete, btnSettingsReset, btnCustomSizes, AboutButton, OkButton, CancelButton;
        /// <summary>
        /// Each combo box prefixed cboSC on the shortcuts tab is bound by Bind to the same helper
        /// as its counterpart on the other tabs. The two share one source property, so they show
        /// the same selection.
        /// </summary>
        internal ComboBox cboSCPageMediaSize, cboSCBorderless, cboSCPageMediaType, cboSCPrintOnBothSides, cboSCDocumentNUp, cboSCBookletLayout,
            cboSCRGBColor, cboSCResolution, cboPageMediaSize, cboDocumentInputBin, cboPageMediaType, cboBorderless, cboResolution,
            cboPrintInGrayscale, cboPrintOnBothSides, cboBookletLayout, cboNupBorders, cboDocumentNUp, cbo2UpLayout, cboJobPresentationDirection,
            cboPagestoprint, cboPreserveLayout, cboTintTesting, cboRasterCompression, cboDummyNup, cboDummyptop, cboDummyMaxdpi,
            cboDummyResolution, cboPagePoster;
        /// <summary>
        /// Bind ties each of these check boxes to a helper's IsOn, with one exception:
        /// chkNUpBorders is set in Window_Loaded_1 and writes back through its Checked and
        /// Unchecked handlers.
        /// </summary>
        internal CheckBox chkPrintOnBothSides, chkFlipPagesUp, chkNUpBorders, chkRLT, chkReverse, chkBlackText, chkMaxDPI;
        internal RadioButton rdoPortrait, rdoLandscape;
        /// <summary>
        /// Set on the first InitializeComponent call so the markup is loaded at most once.
        /// Connect's default branch also sets it.
        /// </summary>
        private bool _contentLoaded;

        #endregion

        /// <summary>
        /// Carries the ticket, the printer and the request. It is assigned before
        /// InitializeComponent because Window_Initialized_1 reads it while the markup is still
        /// loading.
        /// </summary>
        private readonly PrinterExtensionEventArgs eventArgs;
        /// <summary>
        /// Maps each helper object to the option it had selected when the window opened. It is
        /// filled once in Window_Initialized_1 and read only by btnSettingsReset_Click.
        /// </summary>
        private readonly ConcurrentDictionary<PrintSchemaFeatureHelper, PrintSchemaOption> openingSelections = new ConcurrentDictionary<PrintSchemaFeatureHelper, PrintSchemaOption>();
        /// <summary>
        /// Keeps the helpers in the order the ticket lists its features, so every Find returns the
        /// first feature whose name matches.
        /// </summary>
        private List<PrintSchemaFeatureHelper> features;
        /// <summary>
        /// Created in Window_Initialized_1. It supplies the shortcut names shown in
        /// listPrintingShortcuts and stores, applies and deletes shortcuts by name.
        /// </summary>
        private PrintingShortcutsProvider shortcuts;
        /// <summary>
        /// Becomes true once OK has committed and completed the request or Cancel has cancelled it.
        /// It stays false for a title-bar close, which lets DesktopPrintPreference_Closing cancel
        /// the request in that case alone.
        /// </summary>
        private bool requestEnded;
        /// <summary>
        /// One unit for both paper-dimension texts: inches, else millimetres.
        /// </summary>
        private bool inches;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Keeps the print-preferences event's args first, so that Window_Initialized_1, raised at
        /// the end of InitializeComponent, has the ticket.
        /// </summary>
        public DesktopPrintPreference(PrinterExtensionEventArgs args)
        {
            eventArgs = args;
            InitializeComponent();
        }

        /// <summary>
        /// Loads the window's markup, as the XAML compiler's generated file would.
        /// </summary>
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded) return;
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/PrinterExtensionDesktop;component/desktopprintpreference.xaml", UriKind.Relative));
        }

        /// <summary>
        /// The unit label shown after paper dimensions and used in the custom-size prompt. It
        /// follows the inches flag, which a click on either dimension text toggles.
        /// </summary>
        private string Unit { get { return inches ? Strings.Inches : Strings.Millimetres; } }

        /// <summary>
        /// Micrometres per displayed unit: 25400 per inch or 1000 per millimetre. For example,
        /// 215900 microns is shown as 8.5 in inches or 215.9 in millimetres, and a typed 8.5 in
        /// inches becomes 215900.
        /// </summary>
        private double MicronsPerUnit { get { return inches ? 25400 : 1000; } }

        /// <summary>
        /// Raised at the end of markup loading, because Connect attaches it before the loader
        /// finishes. It therefore runs inside the constructor, after eventArgs is set and after
        /// every control field has been filled.
        /// </summary>
        private void Window_Initialized_1(object sender, EventArgs e)
        {
            features = new List<PrintSchemaFeatureHelper>();
            // Wraps every ticket feature, so features and openingSelections hold exactly one entry
            // per feature.
            foreach (PrintSchemaFeature feature in eventArgs.Ticket.Features)
            {
                PrintSchemaFeatureHelper helper = new PrintSchemaFeatureHelper(feature);
                // Any property change on any helper redraws the preview. This covers picks in
                // bound controls, shortcuts applied to the helpers and Reset.
                helper.PropertyChanged += (changed, args) => UpdatePreview();
                // Records the opening selection before any binding can change it, so Reset
                // restores the ticket's original state.
                openingSelections[helper] = helper.SelectedOption;
                features.Add(helper);
            }
            // Each Bind call finds one feature and binds or disables every control listed with it.
            // Controls listed together, such as a main-tab combo and its shortcuts-tab twin, edit
            // the same helper.
            Bind(IsPageMediaSizeFeature, cboPageMediaSize, cboSCPageMediaSize);
            Bind(IsJobInputBinFeature, cboDocumentInputBin);
            Bind(IsPageMediaTypeFeature, cboPageMediaType, cboSCPageMediaType);
            Bind(IsPageBorderlessFeature, cboBorderless, cboSCBorderless);
            Bind(IsPageOutputQualityFeature, cboResolution, cboSCResolution);
            Bind(IsPageResolutionFeature, cboDummyResolution);
            Bind(IsPageOutputColorFeature, cboPrintInGrayscale, cboSCRGBColor);
            Bind(IsJobDuplexFeature, cboPrintOnBothSides, cboSCPrintOnBothSides);
            // A control that is not a combo box is bound on IsChecked to the helper's IsOn, so
            // this check box turns the feature on and off.
            Bind(IsManualDuplexFeature, chkPrintOnBothSides);
            Bind(IsJobFlipPageUpFeature, chkFlipPagesUp);
            Bind(IsDocumentBindingFeature, cboBookletLayout, cboSCBookletLayout);
            // Three combo boxes share the DocumentNUp helper. Whichever one the user changes,
            // UpdatePreview reads the same SelectedOption for its page count.
            Bind(IsDocumentNUpFeature, cboDocumentNUp, cboSCDocumentNUp, cboDummyNup);
            Bind(IsJobNUpBordersFeature, cboNupBorders);
            // Both combo boxes edit the presentation direction. UpdatePreview shows cbo2UpLayout
            // only for two pages per sheet and cboJobPresentationDirection only for more than two.
            Bind(IsJobPresentationDirectionFeature, cboJobPresentationDirection, cbo2UpLayout);
            Bind(IsRltFeature, chkRLT);
            Bind(IsJobPageOrderFeature, chkReverse);
            Bind(IsPageBlackTextFeature, chkBlackText);
            // The check box follows IsOn and the combo box follows SelectedOption of the same
            // helper, so both reflect one feature.
            Bind(IsMaxDpiFeature, chkMaxDPI, cboDummyMaxdpi);
            Bind(IsDocumentPageRangesFeature, cboPagestoprint, cboDummyptop);
            Bind(IsDocumentMarginsFeature, cboPreserveLayout);
            Bind(IsDocumentTintTestingFeature, cboTintTesting);
            Bind(IsRasterCompressionFeature, cboRasterCompression);
            Bind(IsPagePosterFeature, cboPagePoster);
            // The title includes the printer's name and is reused as the caption of every message
            // box and input box this window opens.
            Title = string.Format(Strings.Title, eventArgs.Printer.Name);
            // Another process starts the window: it comes up above the application that asked.
            Topmost = true;
            // Shortcuts are kept under the current user's application-data folder, and their names
            // fill the list on the shortcuts tab.
            shortcuts = new PrintingShortcutsProvider(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            listPrintingShortcuts.ItemsSource = shortcuts.Names;
            // OK only starts validation; the outcome is handled in ValidationModalDialog_Completed
            // through this subscription.
            ValidationModalDialog.Completed += ValidationModalDialog_Completed;
        }

        /// <summary>
        /// Binds the controls to the feature that the predicate finds, or disables them without one.
        /// </summary>
        private void Bind(Predicate<PrintSchemaFeatureHelper> predicate, params Control[] controls)
        {
            // The first helper that matches, or null when the ticket has no such feature.
            PrintSchemaFeatureHelper helper = features.Find(predicate);
            foreach (Control control in controls)
            {
                // Controls stay enabled only when the feature exists, so a missing feature leaves
                // its controls greyed out and unbound.
                control.IsEnabled = helper != null;
                if (helper == null) continue;
                ComboBox combo = control as ComboBox;
                if (combo == null)
                {
                    // Any non-combo control gets a two-way IsChecked binding to IsOn. Checking the
                    // box writes IsOn back to the helper.
                    control.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsOn") { Source = helper, Mode = BindingMode.TwoWay });
                    continue;
                }
                // Items are the helper's options, displayed by DisplayName. The two-way
                // SelectedItem binding writes a pick back as SelectedOption and shows the helper's
                // current selection when the window opens.
                combo.DisplayMemberPath = "DisplayName";
                combo.ItemsSource = helper.Options;
                combo.SetBinding(ComboBox.SelectedItemProperty, new Binding("SelectedOption") { Source = helper, Mode = BindingMode.TwoWay });
            }
        }

        /// <summary>
        /// Window_Initialized_1 set Topmost so the window first appears in front. Clearing it on
        /// the first activation lets other windows cover it again afterwards.
        /// </summary>
        private void Window_Activated_1(object sender, EventArgs e)
        {
            Topmost = false;
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Orientation has no binding; the radio buttons are set here and write back through
            // their Checked handlers.
            PrintSchemaFeatureHelper orientation = features.Find(IsPageOrientationFeature);
            groupOrientation.IsEnabled = orientation != null;
            // Checking a radio raises its Checked handler, which selects the matching option
            // again. Any option other than one named exactly "Landscape" checks rdoPortrait, whose
            // handler then selects the option named "Portrait".
            if (orientation != null) (orientation.SelectedOption.Name == "Landscape" ? rdoLandscape : rdoPortrait).IsChecked = true;
            // Set by hand from IsOn. Its Checked and Unchecked handlers then keep the helper in
            // step whenever the user changes it.
            chkNUpBorders.IsChecked = IsOn(IsJobNUpBordersFeature);
            // Draws the first preview once the radios and the borders box hold their opening
            // state.
            UpdatePreview();
        }

        private void rdoPortrait_Checked(object sender, RoutedEventArgs e)
        {
            // Selects the first orientation option named "Portrait". If the feature or that option
            // is missing, nothing changes.
            Select(IsPageOrientationFeature, option => option.Name == "Portrait");
        }

        private void rdoLandscape_Checked(object sender, RoutedEventArgs e)
        {
            Select(IsPageOrientationFeature, option => option.Name == "Landscape");
        }

        private void chkNUpBorders_Checked(object sender, RoutedEventArgs e)
        {
            // Turns the N-up borders feature on. The helper's change notification then redraws the
            // cell borders.
            SetOn(IsJobNUpBordersFeature, true);
        }

        private void chkNUpBorders_Unchecked(object sender, RoutedEventArgs e)
        {
            SetOn(IsJobNUpBordersFeature, false);
        }

        /// <summary>
        /// A booklet layout chosen on the shortcuts tab puts two pages on each side of a sheet.
        /// </summary>
        private void cboSCDocumentNUp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Connect routes both cboSCBookletLayout and cboSCRGBColor here, and the sender test
            // ignores the colour box. Any booklet choice past index 0 selects the first N-up
            // option with two pages per sheet. Index 0 and no selection (-1) leave N-up alone.
            if (sender == cboSCBookletLayout && cboSCBookletLayout.SelectedIndex > 0) Select(IsDocumentNUpFeature, option => option.PagesPerSheet == 2);
        }

        private void txtPaperDim_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Switches the unit for both dimension texts, then redraws so that they are
            // reformatted.
            inches = !inches;
            UpdatePreview();
        }

        private void txtSCPaperDim_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The shortcuts-tab dimension text behaves exactly like the paper-tab one.
            txtPaperDim_MouseDown(sender, e);
        }

        private void HtmlHelp_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Help text is looked up by the Name of the element that was right-clicked and shown
            // in descStr2.
            descStr2.Text = Strings.Help(((FrameworkElement)sender).Name);
        }

        private void HtmlHelp_F1KeyDown(object sender, KeyEventArgs e)
        {
            // Only F1 shows help. Other keys pass through without effect.
            if (e.Key == Key.F1) descStr2.Text = Strings.Help(((FrameworkElement)sender).Name);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Connect wires only OkButton and CancelButton to this handler, so every other sender
            // is the Cancel button.
            if (sender == OkButton)
            {
                // Starts validation of the ticket and leaves the window open. Commit, completion
                // and closing happen later, in ValidationModalDialog_Completed.
                ValidationModalDialog.Run(eventArgs.Ticket.ValidateAsync());
                return;
            }
            // The request is cancelled and requestEnded is set before Close.
            // DesktopPrintPreference_Closing then sees the flag and does not cancel a second time.
            eventArgs.Request.Cancel();
            requestEnded = true;
            Close();
        }

        /// <summary>
        /// Commits the validated ticket, unless it has conflicts that the user does not keep.
        /// </summary>
        private void ValidationModalDialog_Completed(object sender, PrintSchemaAsyncOperationEventArgs e)
        {
            // Collects one line per constrained feature, each starting with a line break, for
            // example "\nFeature A: Option x\nFeature B: Option y". An empty string means
            // validation reported no conflicts.
            string conflicts = string.Empty;
            foreach (PrintSchemaFeature feature in e.Constrained) conflicts += Environment.NewLine + feature.DisplayName + ": " + feature.SelectedOption.DisplayName;
            // When there are conflicts, any answer other than Yes returns before Commit. The
            // window stays open and the request stays pending, so the user can change settings and
            // press OK again to revalidate.
            if (conflicts.Length > 0 && MessageBox.Show(this, string.Format(Strings.Conflicts, conflicts), Title, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes) return;
            // The ticket is committed before the request is completed, so the request ends with
            // the validated selections.
            eventArgs.Ticket.Commit();
            eventArgs.Request.Complete();
            // Set before Close so that DesktopPrintPreference_Closing does not cancel the request
            // that was just completed.
            requestEnded = true;
            Close();
        }

        /// <summary>
        /// A window closed by its title bar cancels the request.
        /// </summary>
        private void DesktopPrintPreference_Closing(object sender, CancelEventArgs e)
        {
            // Closing is never vetoed here. The flag only decides whether the request still has to
            // be cancelled, which is the case when the window is closed without OK or Cancel.
            if (!requestEnded) eventArgs.Request.Cancel();
        }

        private void listPrintingShortcuts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, and that case is ignored. A
            // chosen name is applied to the helpers, whose change notifications redraw the
            // preview.
            if (listPrintingShortcuts.SelectedItem != null) shortcuts.Apply((string)listPrintingShortcuts.SelectedItem, features);
        }

        private void btnSettingsSaveAs_Click(object sender, RoutedEventArgs e)
        {
            // InputBox returns an empty string when the user cancels. After Trim, a cancelled or
            // blank entry saves nothing.
            string name = Microsoft.VisualBasic.Interaction.InputBox(Strings.SaveAsPrompt, Title, string.Empty).Trim();
            if (name.Length == 0) return;
            shortcuts.Save(name, features);
            // Names is assigned again so the list shows the set after saving.
            listPrintingShortcuts.ItemsSource = shortcuts.Names;
        }

        private void btnSettingsDelete_Click(object sender, RoutedEventArgs e)
        {
            // Needs a selected shortcut. With nothing selected, the click does nothing.
            if (listPrintingShortcuts.SelectedItem == null) return;
            shortcuts.Delete((string)listPrintingShortcuts.SelectedItem);
            listPrintingShortcuts.ItemsSource = shortcuts.Names;
        }

        private void btnSettingsReset_Click(object sender, RoutedEventArgs e)
        {
            // Puts every helper back to the option it held when the window opened. Bound controls
            // and the preview follow through the helpers' change notifications.
            foreach (var opening in openingSelections) opening.Key.SelectedOption = opening.Value;
        }

        /// <summary>
        /// Sets the custom paper size to the "width x height" asked for, and selects it.
        /// </summary>
        private void btnCustomSizes_Click(object sender, RoutedEventArgs e)
        {
            // The reply is split on either 'x' or 'X'. For example, "8.5 x 11" yields " 8.5 " and
            // " 11", whose surrounding spaces double.TryParse accepts. A cancelled box returns "",
            // which gives one part and is rejected below.
            string[] size = Microsoft.VisualBasic.Interaction.InputBox(string.Format(Strings.CustomSizePrompt, Unit), Title, string.Empty).Split('x', 'X');
            PrintSchemaFeatureHelper paper = features.Find(IsPageMediaSizeFeature);
            // Only an option named exactly "CustomMediaSize" can take typed dimensions. If there
            // is no paper feature, the null-conditional makes custom null.
            PrintSchemaOption custom = paper?.Options.Find(option => option.Name == "CustomMediaSize");
            double width, height;
            // Any of these checks stops the change silently: no custom option, not exactly two
            // parts, text that does not parse as a number in the current culture, or a value of
            // zero or less.
            if (custom == null || size.Length != 2 || !double.TryParse(size[0], out width) || !double.TryParse(size[1], out height) || width <= 0 || height <= 0) return;
            // Values are converted with the displayed unit and truncated to whole microns. For
            // example, 8.5 x 11 inches gives 215900 x 279400, and 210 x 297 millimetres gives
            // 210000 x 297000.
            custom.WidthInMicrons = (int)(width * MicronsPerUnit);
            custom.HeightInMicrons = (int)(height * MicronsPerUnit);
            // Selecting the option after setting its size lets the bound combos and the preview
            // pick up the new dimensions.
            paper.SelectedOption = custom;
        }

        private void AboutButton_Click(object sender, RoutedEventArgs e)
        {
            System.Reflection.AssemblyName program = typeof(DesktopPrintPreference).Assembly.GetName();
            // Shows the assembly's name and version together with the printer name in the window's
            // title caption.
            MessageBox.Show(this, string.Format(Strings.About, program.Name, program.Version, eventArgs.Printer.Name), Title);
        }

        private void Select(Predicate<PrintSchemaFeatureHelper> predicate, Predicate<PrintSchemaOption> match)
        {
            // Select finds the first matching feature, then its first option that satisfies match,
            // and changes the selection only when both exist.
            PrintSchemaFeatureHelper helper = features.Find(predicate);
            PrintSchemaOption option = helper?.Options.Find(match);
            if (option != null) helper.SelectedOption = option;
        }

        private void SetOn(Predicate<PrintSchemaFeatureHelper> predicate, bool on)
        {
            PrintSchemaFeatureHelper helper = features.Find(predicate);
            // Silently does nothing when the ticket lacks the feature.
            if (helper != null) helper.IsOn = on;
        }

        private bool IsOn(Predicate<PrintSchemaFeatureHelper> predicate)
        {
            PrintSchemaFeatureHelper helper = features.Find(predicate);
            // A missing feature counts as off, which hides its preview element and leaves borders
            // off.
            return helper != null && helper.IsOn;
        }

        private bool IsSelected(Predicate<PrintSchemaFeatureHelper> predicate, string optionName)
        {
            PrintSchemaFeatureHelper helper = features.Find(predicate);
            // Exact, case-sensitive comparison with the selected option's Name. A missing feature
            // gives false.
            return helper != null && helper.SelectedOption.Name == optionName;
        }

        private static Visibility Shown(bool shown)
        {
            // Collapsed rather than Hidden, so a hidden preview element also gives up its layout
            // space.
            return shown ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Redraws the preview from the ticket's selections.
        /// </summary>
        private void UpdatePreview()
        {
            // Without a paper-size feature, the page size, caption, dimension texts and envelope
            // mark keep whatever they showed before.
            PrintSchemaFeatureHelper size = features.Find(IsPageMediaSizeFeature);
            if (size != null)
            {
                PrintSchemaOption paper = size.SelectedOption;
                bool landscape = IsSelected(IsPageOrientationFeature, "Landscape");
                // The longer paper side always maps to 220 units. For example, 215900 x 279400
                // microns gives a scale of 1/1270, so the page is 170 wide by 220 high in portrait
                // and 220 by 170 in landscape.
                double scale = 220.0 / Math.Max(paper.WidthInMicrons, paper.HeightInMicrons);
                pageGrid.Width = (landscape ? paper.HeightInMicrons : paper.WidthInMicrons) * scale;
                pageGrid.Height = (landscape ? paper.WidthInMicrons : paper.HeightInMicrons) * scale;
                txtPreviewCaption.Text = paper.DisplayName;
                // Both dimension texts show at most two decimals. For example, 215900 x 279400
                // microns reads "8.5 x 11" in inches or "215.9 x 279.4" in millimetres, followed
                // by Unit.
                txtPaperDim.Text = txtSCPaperDim.Text = string.Format("{0:0.##} x {1:0.##} {2}", paper.WidthInMicrons / MicronsPerUnit, paper.HeightInMicrons / MicronsPerUnit, Unit);
                // The envelope mark shows whenever the option's Name contains "Envelope" as a
                // case-sensitive substring.
                envelopeGrid.Visibility = Shown(paper.Name.Contains("Envelope"));
            }

            PrintSchemaFeatureHelper nup = features.Find(IsDocumentNUpLayoutFeature);
            // Pages per sheet come from the selected N-up option. Without that feature, the
            // preview draws a single page.
            int pages = nup == null ? 1 : nup.SelectedOption.PagesPerSheet;
            // Columns are the square root rounded up, and rows are added until they hold every
            // page. For example, 2 pages gives 2x1, 4 gives 2x2, 6 gives 3 columns by 2 rows, and
            // 9 gives 3x3.
            int columns = (int)Math.Ceiling(Math.Sqrt(pages));
            // Cells and definitions are removed first, so a smaller count after a larger one
            // leaves no stale cells, columns or rows.
            NUpGrid.Children.Clear();
            NUpGrid.ColumnDefinitions.Clear();
            NUpGrid.RowDefinitions.Clear();
            for (int column = 0; column < columns; column++) NUpGrid.ColumnDefinitions.Add(new ColumnDefinition());
            for (int row = 0; row * columns < pages; row++) NUpGrid.RowDefinitions.Add(new RowDefinition());
            for (int page = 0; page < pages; page++)
            {
                // Every cell gets a 1-unit gray border while JobNUpBorders is on, and no border
                // otherwise.
                Border cell = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(IsOn(IsJobNUpBordersFeature) ? 1 : 0) };
                cell.Child = new TextBlock { Text = (page + 1).ToString(), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
                // Cells are placed row by row. For example, with 6 pages in 3 columns, the fifth
                // page (index 4) lands in column 1 of row 1.
                Grid.SetColumn(cell, page % columns);
                Grid.SetRow(cell, page / columns);
                NUpGrid.Children.Add(cell);
            }

            // Each overlay follows whether its feature is on. The outline rectangle shows only
            // while borderless printing is off.
            bookletGrid.Visibility = Shown(IsOn(IsDocumentBindingFeature));
            posterGrid.Visibility = Shown(IsOn(IsPagePosterFeature));
            boundingRect.Visibility = Shown(!IsOn(IsPageBorderlessFeature));
            txtManualDuplex.Visibility = Shown(IsOn(IsManualDuplexFeature));
            // Only an option named exactly "Color" paints the bars in colour. Any other option, or
            // a missing feature, paints three shades of grey.
            bool color = IsSelected(IsPageOutputColorFeature, "Color");
            RedBar.Fill = color ? Brushes.Red : Brushes.DimGray;
            GreenBar.Fill = color ? Brushes.Green : Brushes.Gray;
            BlueBar.Fill = color ? Brushes.Blue : Brushes.DarkGray;
            // Layout options are usable only with more than one page per sheet, and the direction
            // and border controls also need their feature to exist.
            txtNUpLayout.IsEnabled = pages > 1;
            cbo2UpLayout.IsEnabled = cboJobPresentationDirection.IsEnabled = pages > 1 && features.Exists(IsJobPresentationDirectionFeature);
            chkNUpBorders.IsEnabled = pages > 1 && features.Exists(IsJobNUpBordersFeature);
            // For exactly two pages only cbo2UpLayout is shown, and for more than two only
            // cboJobPresentationDirection. With one page, both are collapsed.
            cbo2UpLayout.Visibility = Shown(pages == 2);
            cboJobPresentationDirection.Visibility = Shown(pages > 2);
        }

        #region IComponentConnector Members

        /// <summary>
        /// Called by the markup loader during InitializeComponent, once per connection id, with the
        /// element that id names. Each number must stay matched to the same element in
        /// desktopprintpreference.xaml; a shifted id would cast the wrong element or wire a handler
        /// to the wrong control.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                // Id 1 is the window itself. Attaching Initialized here, while the markup is still
                // loading, is what lets Window_Initialized_1 run before InitializeComponent
                // returns.
                case 1:
                    ((PrinterExtensionDesktop.DesktopPrintPreference)(target)).Closing += new System.ComponentModel.CancelEventHandler(this.DesktopPrintPreference_Closing);
                    ((PrinterExtensionDesktop.DesktopPrintPreference)(target)).Initialized += new System.EventHandler(this.Window_Initialized_1);
                    ((PrinterExtensionDesktop.DesktopPrintPreference)(target)).Activated += new System.EventHandler(this.Window_Activated_1);
                    ((PrinterExtensionDesktop.DesktopPrintPreference)(target)).Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded_1);
                    break;

                // Element-only ids store a field reference and wire no handler.
                case 2:
                    this.MainGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 3:
                    this.SettingsPane = ((System.Windows.Controls.ColumnDefinition)(target));
                    return;

                case 4:
                    this.ValidationModalDialog = ((PrinterExtensionDesktop.ValidationModalDialog)(target));
                    return;

                case 5:
                    this.previewPane = ((System.Windows.Controls.Grid)(target));
                    return;

                // The preview page shows help on right-click or F1, like most labelled settings
                // below.
                case 6:
                    this.pageGrid = ((System.Windows.Controls.Grid)(target));
                    this.pageGrid.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.pageGrid.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 7:
                    this.boundingBorder = ((System.Windows.Controls.Border)(target));
                    return;

                case 8:
                    this.clipGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 9:
                    this.bookletGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 10:
                    this.txtBookletUp = ((System.Windows.Controls.TextBlock)(target));
                    return;

                case 11:
                    this.gridBookletUp = ((System.Windows.Controls.Grid)(target));
                    return;

                case 12:
                    this.wmBookletUp = ((System.Windows.Shapes.Rectangle)(target));
                    return;

                case 13:
                    this.txtBookletDown = ((System.Windows.Controls.TextBlock)(target));
                    return;

                case 14:
                    this.gridBookletDown = ((System.Windows.Controls.Grid)(target));
                    return;

                case 15:
                    this.wmBookletDown = ((System.Windows.Shapes.Rectangle)(target));
                    return;

                case 16:
                    this.txtBookletLeft = ((System.Windows.Controls.TextBlock)(target));
                    return;

                case 17:
                    this.gridBookletLeft = ((System.Windows.Controls.Grid)(target));
                    return;

                case 18:
                    this.wmBookletLeft = ((System.Windows.Shapes.Rectangle)(target));
                    return;

                case 19:
                    this.txtBookletRight = ((System.Windows.Controls.TextBlock)(target));
                    return;

                case 20:
                    this.gridBookletRight = ((System.Windows.Controls.Grid)(target));
                    return;

                case 21:
                    this.wmBookletRight = ((System.Windows.Shapes.Rectangle)(target));
                    return;

                case 22:
                    this.dashBookletHorizontal = ((System.Windows.Shapes.Line)(target));
                    return;

                case 23:
                    this.dashBookletVertical = ((System.Windows.Shapes.Line)(target));
                    return;

                // NUpGrid is the grid whose cells and definitions UpdatePreview rebuilds on every
                // redraw.
                case 24:
                    this.NUpGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 25:
                    this.spiralVGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 26:
                    this.SpiralVContentGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 27:
                    this.spiralHGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 28:
                    this.SpiralHContentGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 29:
                    this.paperGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 30:
                    this.contentGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 31:
                    this.captionGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 32:
                    this.txtPreviewCaption = ((System.Windows.Controls.TextBlock)(target));
                    return;

                case 33:
                    this.pictGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 34:
                    this.RedBar = ((System.Windows.Shapes.Rectangle)(target));
                    return;

                case 35:
                    this.GreenBar = ((System.Windows.Shapes.Rectangle)(target));
                    return;

                case 36:
                    this.BlueBar = ((System.Windows.Shapes.Rectangle)(target));
                    return;

                case 37:
                    this.envelopeGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 38:
                    this.wmRect = ((System.Windows.Shapes.Rectangle)(target));
                    return;

                case 39:
                    this.boundingRect = ((System.Windows.Shapes.Rectangle)(target));
                    return;

                case 40:
                    this.posterGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 41:
                    this.descPane = ((System.Windows.Controls.StackPanel)(target));
                    return;

                case 42:
                    this.descStr2 = ((System.Windows.Controls.TextBlock)(target));
                    return;

                case 43:
                    this.txtManualDuplex = ((System.Windows.Controls.TextBlock)(target));
                    return;

                case 44:
                    this.ShortCutsTab = ((System.Windows.Controls.TabItem)(target));
                    return;

                case 45:
                    this.ShortCutsGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 46:
                    this.lblPrintingShortcutsDesc = ((System.Windows.Controls.TextBlock)(target));
                    return;

                case 47:
                    this.lblPrintingShortcuts = ((System.Windows.Controls.Label)(target));
                    this.lblPrintingShortcuts.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblPrintingShortcuts.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                // Besides the help handlers, a selection change in the list applies the chosen
                // shortcut.
                case 48:
                    this.listPrintingShortcuts = ((System.Windows.Controls.ListBox)(target));
                    this.listPrintingShortcuts.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.listPrintingShortcuts.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    this.listPrintingShortcuts.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.listPrintingShortcuts_SelectionChanged);
                    return;

                case 49:
                    this.btnSettingsSaveAs = ((System.Windows.Controls.Button)(target));
                    this.btnSettingsSaveAs.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.btnSettingsSaveAs.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    this.btnSettingsSaveAs.Click += new System.Windows.RoutedEventHandler(this.btnSettingsSaveAs_Click);
                    return;

                case 50:
                    this.btnSettingsDelete = ((System.Windows.Controls.Button)(target));
                    this.btnSettingsDelete.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.btnSettingsDelete.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    this.btnSettingsDelete.Click += new System.Windows.RoutedEventHandler(this.btnSettingsDelete_Click);
                    return;

                case 51:
                    this.btnSettingsReset = ((System.Windows.Controls.Button)(target));
                    this.btnSettingsReset.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.btnSettingsReset.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    this.btnSettingsReset.Click += new System.Windows.RoutedEventHandler(this.btnSettingsReset_Click);
                    return;

                case 52:
                    this.lblSCMediaSize = ((System.Windows.Controls.Label)(target));
                    this.lblSCMediaSize.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblSCMediaSize.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                // A mouse press on the shortcuts-tab dimension text toggles inches and
                // millimetres, as the paper-tab text does.
                case 53:
                    this.txtSCPaperDim = ((System.Windows.Controls.TextBlock)(target));
                    this.txtSCPaperDim.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.txtSCPaperDim_MouseDown);
                    return;

                case 54:
                    this.cboSCPageMediaSize = ((System.Windows.Controls.ComboBox)(target));
                    this.cboSCPageMediaSize.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboSCPageMediaSize.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 55:
                    this.lblSCBorderless = ((System.Windows.Controls.Label)(target));
                    this.lblSCBorderless.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblSCBorderless.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 56:
                    this.cboSCBorderless = ((System.Windows.Controls.ComboBox)(target));
                    this.cboSCBorderless.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboSCBorderless.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 57:
                    this.lblSCPaperType = ((System.Windows.Controls.Label)(target));
                    this.lblSCPaperType.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblSCPaperType.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 58:
                    this.cboSCPageMediaType = ((System.Windows.Controls.ComboBox)(target));
                    this.cboSCPageMediaType.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboSCPageMediaType.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 59:
                    this.lblSCPrintOnBothSides = ((System.Windows.Controls.Label)(target));
                    this.lblSCPrintOnBothSides.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblSCPrintOnBothSides.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 60:
                    this.cboSCPrintOnBothSides = ((System.Windows.Controls.ComboBox)(target));
                    this.cboSCPrintOnBothSides.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboSCPrintOnBothSides.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 61:
                    this.lblSCPagesPerSheet = ((System.Windows.Controls.Label)(target));
                    this.lblSCPagesPerSheet.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblSCPagesPerSheet.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 62:
                    this.cboSCDocumentNUp = ((System.Windows.Controls.ComboBox)(target));
                    this.cboSCDocumentNUp.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboSCDocumentNUp.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 63:
                    this.lblSCBookletLayout = ((System.Windows.Controls.Label)(target));
                    this.lblSCBookletLayout.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblSCBookletLayout.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                // Only the booklet combo's SelectionChanged is meaningful in the shared handler,
                // which pairs booklet layouts with two pages per sheet.
                case 64:
                    this.cboSCBookletLayout = ((System.Windows.Controls.ComboBox)(target));
                    this.cboSCBookletLayout.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboSCBookletLayout.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    this.cboSCBookletLayout.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cboSCDocumentNUp_SelectionChanged);
                    return;

                case 65:
                    this.lblSCRGBColor = ((System.Windows.Controls.Label)(target));
                    this.lblSCRGBColor.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblSCRGBColor.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                // The colour combo is routed to the same handler, but the sender test inside makes
                // its selection changes do nothing there.
                case 66:
                    this.cboSCRGBColor = ((System.Windows.Controls.ComboBox)(target));
                    this.cboSCRGBColor.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboSCRGBColor.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    this.cboSCRGBColor.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cboSCDocumentNUp_SelectionChanged);
                    return;

                case 67:
                    this.lblSCPrintQuality = ((System.Windows.Controls.Label)(target));
                    this.lblSCPrintQuality.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblSCPrintQuality.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 68:
                    this.cboSCResolution = ((System.Windows.Controls.ComboBox)(target));
                    this.cboSCResolution.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboSCResolution.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 69:
                    this.PaperTab = ((System.Windows.Controls.TabItem)(target));
                    return;

                case 70:
                    this.PaperGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 71:
                    this.groupPaperOptions = ((System.Windows.Controls.GroupBox)(target));
                    return;

                case 72:
                    this.lblMediaSize = ((System.Windows.Controls.Label)(target));
                    this.lblMediaSize.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblMediaSize.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 73:
                    this.txtPaperDim = ((System.Windows.Controls.TextBlock)(target));
                    this.txtPaperDim.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.txtPaperDim_MouseDown);
                    return;

                case 74:
                    this.cboPageMediaSize = ((System.Windows.Controls.ComboBox)(target));
                    this.cboPageMediaSize.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboPageMediaSize.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                // The custom-size button prompts for dimensions in the current unit.
                case 75:
                    this.btnCustomSizes = ((System.Windows.Controls.Button)(target));
                    this.btnCustomSizes.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.btnCustomSizes.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    this.btnCustomSizes.Click += new System.Windows.RoutedEventHandler(this.btnCustomSizes_Click);
                    return;

                case 76:
                    this.lblInputBin = ((System.Windows.Controls.Label)(target));
                    this.lblInputBin.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblInputBin.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 77:
                    this.cboDocumentInputBin = ((System.Windows.Controls.ComboBox)(target));
                    this.cboDocumentInputBin.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboDocumentInputBin.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 78:
                    this.lblPaperType = ((System.Windows.Controls.Label)(target));
                    this.lblPaperType.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblPaperType.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 79:
                    this.cboPageMediaType = ((System.Windows.Controls.ComboBox)(target));
                    this.cboPageMediaType.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboPageMediaType.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 80:
                    this.groupBorderless = ((System.Windows.Controls.GroupBox)(target));
                    return;

                case 81:
                    this.cboBorderless = ((System.Windows.Controls.ComboBox)(target));
                    this.cboBorderless.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboBorderless.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 82:
                    this.stBorderless = ((System.Windows.Controls.StackPanel)(target));
                    return;

                case 83:
                    this.groupPrintQuality = ((System.Windows.Controls.GroupBox)(target));
                    return;

                case 84:
                    this.cboResolution = ((System.Windows.Controls.ComboBox)(target));
                    this.cboResolution.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboResolution.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 85:
                    this.stColorlok = ((System.Windows.Controls.StackPanel)(target));
                    return;

                case 86:
                    this.groupColorOptions = ((System.Windows.Controls.GroupBox)(target));
                    return;

                case 87:
                    this.lblPrintInGrayscale = ((System.Windows.Controls.Label)(target));
                    this.lblPrintInGrayscale.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblPrintInGrayscale.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 88:
                    this.cboPrintInGrayscale = ((System.Windows.Controls.ComboBox)(target));
                    this.cboPrintInGrayscale.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboPrintInGrayscale.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 89:
                    this.LayoutTab = ((System.Windows.Controls.TabItem)(target));
                    return;

                case 90:
                    this.FinishingGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 91:
                    this.groupDocumentOptions = ((System.Windows.Controls.GroupBox)(target));
                    return;

                case 92:
                    this.chkPrintOnBothSides = ((System.Windows.Controls.CheckBox)(target));
                    this.chkPrintOnBothSides.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.chkPrintOnBothSides.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 93:
                    this.chkFlipPagesUp = ((System.Windows.Controls.CheckBox)(target));
                    this.chkFlipPagesUp.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.chkFlipPagesUp.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                // These combos get no help handlers; Bind alone connects them to their features.
                case 94:
                    this.cboPrintOnBothSides = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 95:
                    this.lblBookletLayout = ((System.Windows.Controls.Label)(target));
                    this.lblBookletLayout.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblBookletLayout.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 96:
                    this.cboBookletLayout = ((System.Windows.Controls.ComboBox)(target));
                    this.cboBookletLayout.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboBookletLayout.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 97:
                    this.cboNupBorders = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 98:
                    this.lblPagesPerSheet = ((System.Windows.Controls.Label)(target));
                    this.lblPagesPerSheet.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.lblPagesPerSheet.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 99:
                    this.cboDocumentNUp = ((System.Windows.Controls.ComboBox)(target));
                    this.cboDocumentNUp.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboDocumentNUp.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                // The only check box wired to code handlers. Its check state writes IsOn through
                // SetOn instead of a binding.
                case 100:
                    this.chkNUpBorders = ((System.Windows.Controls.CheckBox)(target));
                    this.chkNUpBorders.Checked += new System.Windows.RoutedEventHandler(this.chkNUpBorders_Checked);
                    this.chkNUpBorders.Unchecked += new System.Windows.RoutedEventHandler(this.chkNUpBorders_Unchecked);
                    this.chkNUpBorders.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.chkNUpBorders.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 101:
                    this.txtNUpLayout = ((System.Windows.Controls.Label)(target));
                    this.txtNUpLayout.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.txtNUpLayout.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                // Neither presentation-direction combo has help wiring. UpdatePreview sets which
                // of the two is visible.
                case 102:
                    this.cbo2UpLayout = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 103:
                    this.cboJobPresentationDirection = ((System.Windows.Controls.ComboBox)(target));
                    this.cboJobPresentationDirection.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.cboJobPresentationDirection.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 104:
                    this.groupOrientation = ((System.Windows.Controls.GroupBox)(target));
                    return;

                case 105:
                    this.groupOrientationTextBlock = ((System.Windows.Controls.TextBlock)(target));
                    this.groupOrientationTextBlock.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.groupOrientationTextBlock.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                // Checked, not Unchecked, is wired: selecting one radio clears the other, and only
                // the newly checked one updates the ticket.
                case 106:
                    this.rdoPortrait = ((System.Windows.Controls.RadioButton)(target));
                    this.rdoPortrait.Checked += new System.Windows.RoutedEventHandler(this.rdoPortrait_Checked);
                    this.rdoPortrait.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.rdoPortrait.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 107:
                    this.rdoLandscape = ((System.Windows.Controls.RadioButton)(target));
                    this.rdoLandscape.Checked += new System.Windows.RoutedEventHandler(this.rdoLandscape_Checked);
                    this.rdoLandscape.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.HtmlHelp_MouseRightButtonUp);
                    this.rdoLandscape.KeyDown += new System.Windows.Input.KeyEventHandler(this.HtmlHelp_F1KeyDown);
                    return;

                case 108:
                    this.AdvancedTab = ((System.Windows.Controls.TabItem)(target));
                    return;

                case 109:
                    this.groupAdvanced = ((System.Windows.Controls.GroupBox)(target));
                    return;

                // The advanced-tab controls from here on have no handlers; Bind either binds them
                // to their features or disables them.
                case 110:
                    this.chkRLT = ((System.Windows.Controls.CheckBox)(target));
                    return;

                case 111:
                    this.chkReverse = ((System.Windows.Controls.CheckBox)(target));
                    return;

                case 112:
                    this.chkBlackText = ((System.Windows.Controls.CheckBox)(target));
                    return;

                case 113:
                    this.chkMaxDPI = ((System.Windows.Controls.CheckBox)(target));
                    return;

                case 114:
                    this.LblPagestoprint = ((System.Windows.Controls.Label)(target));
                    return;

                case 115:
                    this.cboPagestoprint = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 116:
                    this.LblPreserveLayout = ((System.Windows.Controls.Label)(target));
                    return;

                case 117:
                    this.cboPreserveLayout = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 118:
                    this.LblTintTesting = ((System.Windows.Controls.Label)(target));
                    return;

                case 119:
                    this.cboTintTesting = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 120:
                    this.LblRasterCompression = ((System.Windows.Controls.Label)(target));
                    return;

                case 121:
                    this.cboRasterCompression = ((System.Windows.Controls.ComboBox)(target));
                    return;

                // Bind ties these combos to the N-up, page-range, JobHPMaxDpi and resolution
                // features alongside the visible controls.
                case 122:
                    this.cboDummyNup = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 123:
                    this.cboDummyptop = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 124:
                    this.cboDummyMaxdpi = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 125:
                    this.cboDummyResolution = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 126:
                    this.OtherTab = ((System.Windows.Controls.TabItem)(target));
                    return;

                case 127:
                    this.OthersGrid = ((System.Windows.Controls.Grid)(target));
                    return;

                case 128:
                    this.groupPoster = ((System.Windows.Controls.GroupBox)(target));
                    return;

                case 129:
                    this.cboPagePoster = ((System.Windows.Controls.ComboBox)(target));
                    return;

                case 130:
                    this.AboutButton = ((System.Windows.Controls.Button)(target));
                    this.AboutButton.Click += new System.Windows.RoutedEventHandler(this.AboutButton_Click);
                    return;

                // OK and Cancel share Button_Click, which tells them apart by sender.
                case 131:
                    this.OkButton = ((System.Windows.Controls.Button)(target));
                    this.OkButton.Click += new System.Windows.RoutedEventHandler(this.Button_Click);
                    return;

                case 132:
                    this.CancelButton = ((System.Windows.Controls.Button)(target));
                    this.CancelButton.Click += new System.Windows.RoutedEventHandler(this.Button_Click);
                    return;
                    
                // Any id without its own case only marks the content as loaded.
                default:
                    this._contentLoaded = true;
                    break;
            }
        }
        #endregion
    }
}
