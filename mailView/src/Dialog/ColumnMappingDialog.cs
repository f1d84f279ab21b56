/*
 * Exported through MEF as the column-mapping dialog, and opens the mapping window modally on the
 * given mapping.
 */
using InfoMail.Model;
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace mailView.Dialog
{
    [Export(typeof(IColumnMappingDialog))]
    public class ColumnMappingDialog : IColumnMappingDialog
    {
        public csvMapping ShowDialog(csvMapping Mapping)
        {
            csvMapping Retour = Mapping;
           var ms = new ColumnMapping();
            ms.DataContext = Mapping;
            // On OK the window's DataContext is returned, otherwise the mapping that was passed
            // in.
            if (ms.ShowDialog() == true)
            {
                Retour = (csvMapping)ms.DataContext;
            } else
            {
                Retour = Mapping;
            }
            return Retour;
        }
    }
}
