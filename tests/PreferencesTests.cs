/*
 * Exercises the shown classes against the sample printer file: the feature helpers and a ticket
 * commit, the shortcuts provider, and the help lookup. It also compares the connection cases
 * written in DesktopPrintPreference.xaml.cs with those in the DesktopPrintPreference.g.cs file
 * under src/obj. Each test that writes works on a copy or a fresh folder in the temp directory, so
 * tests share no files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Vallania.PrinterExtension;
using Vallania.PrinterExtension.Helpers;
using Vallania.PrinterExtension.Resources;
using Vallania.Printing.PrintingDevice;
using Vallania.Printing.Providers;
using Xunit;

public class PreferencesTests
{
    /// <summary>
    /// CallerFilePath fills path with this file's path; going up twice from
    /// tests/PreferencesTests.cs gives the folder that holds src, stubs and tests.
    /// </summary>
    private static string Root([CallerFilePath] string path = "") => Path.GetDirectoryName(Path.GetDirectoryName(path));

    private static string TempFolder()
    {
        // A random name keeps runs apart; the folders are not deleted afterwards.
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// A copy of the sample printer's description file, which a commit may change.
    /// </summary>
    private static string SamplePrinterCopy()
    {
        // Commit writes selections back into the file, so tests work on this copy and leave the
        // sample unchanged.
        string copy = Path.Combine(TempFolder(), "Printer.xml");
        File.Copy(Path.Combine(Root(), "stubs", "SamplePrinter.xml"), copy);
        return copy;
    }

    private static List<PrintSchemaFeatureHelper> Helpers(PrintSchemaTicket ticket) => ticket.Features.Select(feature => new PrintSchemaFeatureHelper(feature)).ToList();

    private static PrintSchemaFeatureHelper Feature(List<PrintSchemaFeatureHelper> features, string name) => features.Find(helper => helper.FeatureName == name);

    /// <summary>
    /// Each match is a case label, any comment lines, then a field assigned from target cast to a
    /// type; for example case 3: this.btnOk = ((System.Windows.Controls.Button)(target)) gives "3
    /// btnOk System.Windows.Controls.Button".
    /// </summary>
    private static List<string> Connections(string code) =>
        Regex.Matches(code, @"case (\d+):(?:\s*//.*)*\s*this\.(\w+) = \(\(([\w.]+)\)\(target\)\)").Cast<Match>().Select(match => match.Groups[1] + " " + match.Groups[2] + " " + match.Groups[3]).ToList();

    [Fact]
    public void ViewMeetsTheConnector()
    {
        // First throws if no such file exists in src/obj or any of its subfolders.
        string generated = Directory.GetFiles(Path.Combine(Root(), "src", "obj"), "DesktopPrintPreference.g.cs", SearchOption.AllDirectories).First();
        List<string> own = Connections(File.ReadAllText(Path.Combine(Root(), "src", "DesktopPrintPreference.xaml.cs")));
        Assert.Equal(131, own.Count);
        // Both lists must hold the same case numbers, field names and types in the same order; the
        // count of 131 is checked first, so two empty lists cannot pass.
        Assert.Equal(own, Connections(File.ReadAllText(generated)));
    }

    [Fact]
    public void HelperSelectsOptionsInTheTicketAndTheCommitKeepsThem()
    {
        string printer = SamplePrinterCopy();
        PrintSchemaTicket ticket = new PrinterExtensionEventArgs(new Printer(printer)).Ticket;
        List<PrintSchemaFeatureHelper> features = Helpers(ticket);
        Assert.NotNull(Feature(features, "JobHPRlt"));
        // Feature names compare case-sensitively.
        Assert.Null(Feature(features, "jobhprlt"));

        PrintSchemaFeatureHelper type = Feature(features, "PageMediaType");
        int changes = 0;
        type.PropertyChanged += (sender, e) => changes++;
        type.SelectedOption = type.Options[2];
        Assert.Same(type.Options[2], ticket.Features.Find(feature => feature.Name == "PageMediaType").SelectedOption);
        // One selection raises exactly one PropertyChanged.
        Assert.Equal(1, changes);
        type.IsOn = true;
        // Index 2 already counts as on, so setting IsOn to true leaves it; only a change of state
        // picks option 0 or 1.
        Assert.Same(type.Options[2], type.SelectedOption);
        type.IsOn = false;
        Assert.Same(type.Options[0], type.SelectedOption);
        Assert.False(type.IsOn);
        type.IsOn = true;
        // Turning it on again picks option 1, not the option 2 chosen before.
        Assert.Same(type.Options[1], type.SelectedOption);

        ticket.Commit();
        // A new Printer rereads the committed file; the sample's option at index 1 of
        // PageMediaType is expected to be named Photographic.
        Assert.Equal("Photographic", Feature(Helpers(new PrinterExtensionEventArgs(new Printer(printer)).Ticket), "PageMediaType").SelectedOption.Name);
    }

    [Fact]
    public void ShortcutsAreSavedListedAppliedAndDeleted()
    {
        List<PrintSchemaFeatureHelper> features = Helpers(new PrinterExtensionEventArgs(new Printer(SamplePrinterCopy())).Ticket);
        PrintSchemaFeatureHelper size = Feature(features, "PageMediaSize");
        PrintingShortcutsProvider shortcuts = new PrintingShortcutsProvider(TempFolder());
        size.SelectedOption = size.Options[1];
        shortcuts.Save("A4", features);
        // Saving the same name again replaces the shortcut instead of adding a second one.
        shortcuts.Save("A4", features);
        Assert.Equal(new[] { "A4" }, shortcuts.Names);

        size.SelectedOption = size.Options[0];
        // An unknown name changes nothing.
        shortcuts.Apply("Unknown", features);
        Assert.Same(size.Options[0], size.SelectedOption);
        shortcuts.Apply("A4", features);
        Assert.Same(size.Options[1], size.SelectedOption);

        shortcuts.Delete("A4");
        Assert.Empty(shortcuts.Names);
    }

    [Fact]
    public void HelpIsSharedByATopicsControlsWithAGeneralTextForOthers()
    {
        Assert.Equal(Strings.Help("lblMediaSize"), Strings.Help("cboSCPageMediaSize"));
        Assert.NotEqual(Strings.GeneralHelp, Strings.Help("rdoLandscape"));
        // pageGrid is in no topic, so the general text comes back.
        Assert.Equal(Strings.GeneralHelp, Strings.Help("pageGrid"));
    }
}
