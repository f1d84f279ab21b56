/*
 * Opens the registration window modally and reports whether it was closed with OK.
 */
using InfoMail.Model;
using System.Windows;

namespace mailView.Dialog
{
    public class RegistrierDialog : IRegistrierDialog
    {
        public bool ShowDialog(IInfoMailViewModel viewModel)
        {
            var ms = new Registrier(viewModel);
            return ms.ShowDialog() == true;
        }
    }
}
