/*
 * CSV import window that binds directly to the given view model.
 */
using InfoMail.Model;
using System.ComponentModel.Composition;
using System.Windows;

namespace mailView.Dialog
{
    /// <summary>
    /// Interaktionslogik für ImportCSV.xaml
    /// </summary>
    public partial class ImportCSV : Window
    {
        public ImportCSV(IInfoMailViewModel viewModel)
        {
            InitializeComponent();
            this.DataContext = viewModel;
        }
    }
}
