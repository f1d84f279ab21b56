/*
 * Opens the directory settings window modally and reports whether it was confirmed.
 */
using InfoMail.Model;
using System.ComponentModel.Composition;
using System.Windows;

namespace mailView.Dialog
{
    public class ConfigDirDialog : IConfigDirDialog
    {
        public bool ShowDialog(IInfoMailViewModel viewModel)
        {
            var ms = new ConfigDir(viewModel);
            // A null or false dialog result both give false.
            return ms.ShowDialog() == true;
        }
    }
}
