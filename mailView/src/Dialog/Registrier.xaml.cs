/*
 * License registration dialog. Mail, name and license number are prefilled from the current mail's
 * options. Test checks the mail and number against the program's major version and enables OK only
 * on success. OK checks again, stores the license only if the check passes, and closes with a
 * positive result in every case.
 */
using InfoMail.Contract;
using InfoMail.Model;
using System;
using System.Windows;
using System.Windows.Controls;

namespace mailView.Dialog
{
    /// <summary>
    /// Interaktionslogik für Registrier.xaml
    /// </summary>
    public partial class Registrier : Window
    {
        private IInfoMailViewModel VM;
        public Registrier(IInfoMailViewModel viewModel)
        {
            InitializeComponent();
            VM = viewModel;
            this.DataContext = VM;
            // OK stays disabled until a test has passed.
            cmdOK.IsEnabled = false;
            txtStatus.Text = "";
            txtLizMail.Text = VM.Lokal.CurrentMail.Optionen.LizMail;
            txtLizName.Text = VM.Lokal.CurrentMail.Optionen.LizName;
            txtLizNummer.Text = VM.Lokal.CurrentMail.Optionen.LizNummer;
        }

        private void cmdTest_Click(object sender, RoutedEventArgs e)
        {
            // A non-empty result means the license is valid, and that text is shown after "OK: ".
            string Test = VM.TestLizenz(txtLizMail.Text, txtLizNummer.Text, VM.AktVersion.Major);
            if (Test.Length > 0)
            {
                txtStatus.Text = "OK: " + Test;
                cmdOK.IsEnabled = true;
            }
            else
            {
                txtStatus.Text = "Lizenznummer nicht korrekt";
                cmdOK.IsEnabled = false;
            }
        }

        // übernehmen
        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // Checks again because the fields can still be edited after a test has passed.
            string Test = VM.TestLizenz(txtLizMail.Text, txtLizNummer.Text, VM.AktVersion.Major);
            if (Test.Length > 0)
            {
                // An empty trim array makes TrimEnd remove trailing whitespace.
                VM.GetLizenz(txtLizName.Text.TrimEnd(Array.Empty<char>()), txtLizMail.Text.TrimEnd(Array.Empty<char>()), txtLizNummer.Text.TrimEnd(Array.Empty<char>()));
            }
            this.DialogResult = true;
            this.Close();
        }
    }
}
