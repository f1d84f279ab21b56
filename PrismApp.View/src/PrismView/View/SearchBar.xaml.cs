/*
 * A search box control that talks to the rest of the app only through the event aggregator. Text
 * published as SearchSetEvent is copied into the box, and pressing the button or Return publishes
 * the box's current text as SearchItemEvent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Events;
using PrismApp.Contract;
using PrismApp.Events;

namespace PrismView.View
{
    /// <summary>
    /// Interaction logic for SearchBar.xaml
    /// </summary>
    public partial class SearchBar : UserControl, ISearchBar
    {
        public SearchBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A weird CTOR that allows the Subscriptions to get through...
        /// </summary>
        public SearchBar(IEventAggregator eventAggregator) : this()
        {
            _eventAggregator = eventAggregator;
            // Other components can set the search box text by publishing SearchSetEvent.
            _eventAggregator.GetEvent<SearchSetEvent>().Subscribe(text => {
                txtSearch.Text = text;
            });
        }


        private void cmdSearch_Click(object sender, RoutedEventArgs e)
        {
            _eventAggregator.GetEvent<SearchItemEvent>().Publish(txtSearch.Text);
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return triggers a search, using the same path as the button.
            if ((e.Key == Key.Return))
            {
                cmdSearch_Click(sender, new RoutedEventArgs());
            }
        }

        protected readonly IEventAggregator _eventAggregator;
    }
}
