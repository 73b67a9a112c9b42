using System;
using System.Windows;
using Vallania.PrinterExtension;

namespace PrinterExtensionDesktop
{
    /// <summary>
    /// The start: the print system raises a print-preferences event, and the window opens for it.
    /// The program ends when the window closes.
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            PrinterExtensionManager manager = new PrinterExtensionManager();
            manager.PrintPreferences += (sender, args) => new DesktopPrintPreference(args).Show();
            manager.EnableEvents();
        }
    }
}
