/*
 * Wraps the WinForms program dialog, and only DialogResult.OK counts as true.
 */
using InfoMail.Model;
using mailView.Forms;
using System.Windows;

namespace mailView.Dialog
{
    public class ProgrammDialog : IProgrammDialog
    {
        public bool ShowDialog(IInfoMailViewModel ModelView)
        {
            var ms = new dlgProgramm(ModelView);
            return ms.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }
    }
}
