/*
 * Dialog that creates a new project from a name, a year and an HTML template. The templates come
 * from the view model's styles and can be previewed in a browser dialog. On load the first
 * template is selected. Anlegen passes name, year and template to VM.NewProjekt and closes with a
 * positive result, but only when the name is not empty.
 */
using InfoMail.Contract;
using InfoMail.Model;
using mailView.Forms;
using System;
using System.Windows;
using System.Windows.Controls;

namespace mailView.Dialog
{
    /// <summary>
    /// Interaktionslogik für NewProject.xaml
    /// </summary>
    public partial class NewProject : Window
    {
        /// <summary>
        /// View model that provides the template styles and creates the project.
        /// </summary>
        private IInfoMailViewModel VM;
        public NewProject(IInfoMailViewModel viewModel)
        {
            InitializeComponent();

            VM = viewModel;
            this.DataContext = VM;
            int C = VM.Styles.Namen.Count;
        }

        /// <summary>
        /// Does nothing when no template is selected or when GetHtmlFile returns an empty path, and
        /// otherwise shows that HTML file in a modal browser dialog.
        /// </summary>
        private void Vorschau_Click(object sender, RoutedEventArgs e)
        {
            string Template = cmbTemplates.SelectedItem?.ToString() ?? "";
            if ( Template.Length > 0)
            {
                string Pfad = VM.Styles.GetHtmlFile(Template);
                if (Pfad.Length > 0)
                {
                    // Browser aufmachen
                    dlgBrowser frmBrowser = new dlgBrowser();
                    frmBrowser.DoNavigate(Pfad);
                    frmBrowser.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Only trailing whitespace is trimmed, so a name made of spaces alone counts as empty and
        /// the window closes without a result.
        /// </summary>
        private void Anlegen_Click(object sender, RoutedEventArgs e)
        {
            string ProjektName = txtProjekt.Text.TrimEnd();
            if (ProjektName.Length > 0)
            {
                string Template = "";
                int Jahr = DateTime.Now.Year;
                // With no template selected the template stays empty. A year that fails to
                // convert is swallowed, and the year stays the current year.
                try
                {
                    Template = cmbTemplates.SelectedItem?.ToString() ?? "";
                    // A year such as "2024" in the list becomes 2024, and a missing SelectedValue
                    // throws here.
                    Jahr = cmbJahre.SelectedValue.ToString().ToInt();
                }
                catch
                {
                }
                VM.NewProjekt(ProjektName, Jahr, Template);
                this.DialogResult = true;
            }
            // Runs on both paths, and when DialogResult was not set the caller gets false.
            this.Close();
        }

        // select first template.
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (cmbTemplates.Items.Count > 0)
            {
                cmbTemplates.SelectedIndex = 0;
            }
        }
    }
}
