/*
 * Opens the new-project window modally over the main window and reports whether a project was
 * created.
 */
using InfoMail.Model;
using System.Windows;

namespace mailView.Dialog
{
    public class NewProjectDialog : INewProjectDialog
    {
        public bool ShowDialog(IInfoMailViewModel viewModel)
        {
            var ms = new NewProject(viewModel);
            ms.Owner = Application.Current.MainWindow;
            return ms.ShowDialog() == true;
        }
    }
}
