/*
 * Holds the status bar's text, app state and progress bar range, value and visibility as bindable
 * properties. Each setter goes through Prism's SetProperty, which stores the value and raises
 * PropertyChanged only when it changed, so bound views refresh. Defaults start the state at
 * "Ready" with a 0 to 100 range.
 */
using InfoMail.Model;
using Prism.Mvvm;

namespace mailViewModel
{
    public class StatusbarViewModel : BindableBase, IStatusbarViewModel
    {
        // text displayed in Staus bar
        private string infoText;
        public string InfoText
        {
            get { return infoText; }
            set { SetProperty(ref infoText, value); }
        }

        // current app state
        private string currentState = "Ready";

        public string CurrentState
        {
            get { return currentState; }
            set { SetProperty(ref currentState, value); }
        }

        // minimum value of progress bar
        private double progressMinimum;
        public double ProgressMinimum
        {
            get { return progressMinimum; }
            set { SetProperty(ref progressMinimum, value); }
        }

        // maximum value of progress bar
        private double progressMaximum = 100.0;
        public double ProgressMaximum
        {
            get { return progressMaximum; }
            set { SetProperty(ref progressMaximum, value); }
        }

        // current value of progress bar
        private double progressValue;
        /// <summary>
        /// stored as given; setters here do not keep it between ProgressMinimum and ProgressMaximum
        /// </summary>
        public double ProgressValue
        {
            get { return progressValue; }
            set { SetProperty(ref progressValue, value); }
        }

        // visibility of progress bar
        private bool isProgressVisible = false;
        /// <summary>
        /// hidden until a caller sets it true
        /// </summary>
        public bool IsProgressVisible
        {
            get { return isProgressVisible; }
            set { SetProperty(ref isProgressVisible, value); }
        }
    }
}
