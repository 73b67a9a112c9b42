using System;
using System.Windows;
using System.Windows.Controls;
using Vallania.PrinterExtension;

namespace PrinterExtensionDesktop
{
    /// <summary>
    /// Overlay shown over the window while the print ticket is validated.
    /// </summary>
    public partial class ValidationModalDialog : UserControl
    {
        public ValidationModalDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised on the window's thread once the validation has completed.
        /// </summary>
        public event EventHandler<PrintSchemaAsyncOperationEventArgs> Completed;

        /// <summary>
        /// Shows the overlay and starts the validation; the overlay hides when it completes.
        /// </summary>
        public void Run(PrintSchemaAsyncOperation validation)
        {
            Visibility = Visibility.Visible;
            validation.Completed += (sender, e) => Dispatcher.BeginInvoke(new Action(() =>
            {
                Visibility = Visibility.Collapsed;
                Completed?.Invoke(this, e);
            }));
            validation.Start();
        }
    }
}
