/*
 * Shows the current time in a status bar. A dispatcher timer created in the constructor starts at
 * once and refreshes the text every second, while the shown value changes only once a minute.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace mailView.Controls
{
    /// <summary>
    /// Interaktionslogik für StatusbarControl.xaml
    /// </summary>
    public partial class StatusbarControl : StatusBar
    {
        public StatusbarControl()
        {
            InitializeComponent();
            DispatcherTimer dispatcherTimer = new DispatcherTimer(TimeSpan.FromSeconds(1.0), DispatcherPriority.Normal, delegate
            {
                // ToShortTimeString has no seconds, so most ticks write the same text again.
                CurrentTime.Text = DateTime.Now.ToShortTimeString();
            }, Dispatcher);
        }
    }
}
