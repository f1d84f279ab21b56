/*
 * Directory settings window bound to the view model.
 */
using InfoMail.Model;
using System.Windows;

namespace mailView.Dialog
{
    /// <summary>
    /// Interaktionslogik für ConfigDir.xaml
    /// </summary>
    public partial class ConfigDir : Window
    {
        public ConfigDir(IInfoMailViewModel viewModel)
        {
            InitializeComponent();
            // Copies the current mail into AktMail before binding, so the window's bindings start
            // from the current mail.
            viewModel.Lokal.AktMail = viewModel.Lokal.CurrentMail;
            this.DataContext = viewModel;
        }
    }
}
