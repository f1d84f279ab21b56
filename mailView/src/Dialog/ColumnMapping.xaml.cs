/*
 * Lets the user look at and edit a CSV column mapping that is passed in as the DataContext. On
 * load it shows the separator character as a readable word. A button resets the mapping or fills
 * in defaults, and OK closes the window with a positive result.
 */
using InfoMail.Model;
using System.Windows;

namespace mailView.Dialog
{
    /// <summary>
    /// Interaktionslogik für ColumnMapping.xaml
    /// </summary>
    public partial class ColumnMapping : Window
    {
        /// <summary>
        /// Set in Window_Loaded and not read anywhere else in this class.
        /// </summary>
        private csvMapping Mapping;
        public ColumnMapping()
        {
            InitializeComponent();
        }

        // Zeige das Trennzeichen lesbar an.
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A DataContext of any type other than csvMapping makes this cast throw, and a missing
            // one gives null.
            Mapping = (csvMapping)DataContext;
            if (Mapping is null)
            {
                Sep.Text = "null";
                return;
            }
            // Each separator outside these four shows as "???".
            switch (Mapping.Separator)
            {
                case ',' : Sep.Text = "Komma"; break;
                case ';': Sep.Text = "Semikolon"; break;
                case '|': Sep.Text = "|"; break;
                case '\t': Sep.Text = "TAB"; break;
                default:  Sep.Text = "???"; break;
            }
        }

        private void Button_Default(object sender, RoutedEventArgs e)
        {
            csvMapping map = (csvMapping)DataContext;
            // If the mapping already has a mail column it is reset, otherwise the defaults are
            // applied.
            if(map.HasMail)
            {
                map.Reset();
            } else
            {
                map.Default();
            }
        }

        private void Button_OK(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }
    }
}
