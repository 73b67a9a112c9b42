// Stand-in for the Windows printer-extension API: the print system that starts a printer extension
// and hands it the printer's print ticket. It raises one print-preferences event, for the printer
// whose description file (see PrintingDevice.cs) is the program's first command-line argument.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Vallania.Printing.PrintingDevice;

namespace Vallania.PrinterExtension
{
    public class PrinterExtensionManager
    {
        public event EventHandler<PrinterExtensionEventArgs> PrintPreferences;

        public void EnableEvents()
        {
            Printer printer = new Printer(Environment.GetCommandLineArgs()[1]);
            PrintPreferences?.Invoke(this, new PrinterExtensionEventArgs(printer));
        }
    }

    /// <summary>
    /// One print-preferences request: the printer, its ticket, and the request to answer.
    /// </summary>
    public class PrinterExtensionEventArgs : EventArgs
    {
        public PrinterExtensionEventArgs(Printer printer)
        {
            Printer = printer;
            Ticket = new PrintSchemaTicket(printer);
            Request = new PrinterExtensionRequest();
        }

        public Printer Printer { get; }
        public PrintSchemaTicket Ticket { get; }
        public PrinterExtensionRequest Request { get; }
    }

    public class PrinterExtensionRequest
    {
        public void Complete() { Trace.WriteLine("Print-preferences request completed."); }
        public void Cancel() { Trace.WriteLine("Print-preferences request cancelled."); }
    }

    /// <summary>
    /// The printer's print ticket: its features, their validation, and the commit to the printer.
    /// </summary>
    public class PrintSchemaTicket
    {
        private readonly Printer printer;

        public PrintSchemaTicket(Printer printer) { this.printer = printer; }

        public List<PrintSchemaFeature> Features { get { return printer.Features; } }

        public PrintSchemaAsyncOperation ValidateAsync() { return new PrintSchemaAsyncOperation(Features); }

        public void Commit() { printer.Save(); }
    }

    /// <summary>
    /// Validation of a ticket: once started, finds on a worker thread the features whose selected
    /// option is constrained, and reports them when completed.
    /// </summary>
    public class PrintSchemaAsyncOperation
    {
        private readonly List<PrintSchemaFeature> features;

        public PrintSchemaAsyncOperation(List<PrintSchemaFeature> features) { this.features = features; }

        public event EventHandler<PrintSchemaAsyncOperationEventArgs> Completed;

        public void Start()
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                List<PrintSchemaFeature> constrained = features.FindAll(feature => feature.SelectedOption.Constrained);
                Completed?.Invoke(this, new PrintSchemaAsyncOperationEventArgs(constrained));
            });
        }
    }

    public class PrintSchemaAsyncOperationEventArgs : EventArgs
    {
        public PrintSchemaAsyncOperationEventArgs(List<PrintSchemaFeature> constrained) { Constrained = constrained; }

        public List<PrintSchemaFeature> Constrained { get; }
    }

    public class PrintSchemaFeature
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public List<PrintSchemaOption> Options { get; } = new List<PrintSchemaOption>();
        public PrintSchemaOption SelectedOption { get; set; }
    }

    public class PrintSchemaOption
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public int WidthInMicrons { get; set; }
        public int HeightInMicrons { get; set; }
        public int PagesPerSheet { get; set; }
        public bool Constrained { get; set; }
    }
}
