/*
 * WPF user control whose code-behind only builds its XAML-defined content on construction.
 */
using InfoMail.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace mailView.Controls
{
    /// <summary>
    /// Interaktionslogik für InfoMailProjekt.xaml
    /// </summary>
    public partial class InfoMailProjekt : UserControl
    {
        public InfoMailProjekt()
        {
            // Loads the markup and connects its named elements and event handlers, so nothing in
            // the control exists before this call.
            InitializeComponent();
        }

        private void Button_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
