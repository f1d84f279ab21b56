/*
 * Exported through MEF, and opens the CSV import window modally over the application's main
 * window.
 */
using InfoMail.Model;
using System.ComponentModel.Composition;
using System.Windows;

namespace mailView.Dialog
{
    [Export(typeof(IImportCSVDialog))]
    public class ImportCSVDialog : IImportCSVDialog
    {
        public bool ShowDialog(IInfoMailViewModel viewModel)
        {
            var ms = new ImportCSV(viewModel);
            // Setting the owner keeps the dialog centred on and above the main window.
            ms.Owner = Application.Current.MainWindow;
            return ms.ShowDialog() == true;
        }
    }
}
