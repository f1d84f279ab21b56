/*
 * Status bar control. It takes StatusItemEvent messages from the Prism event aggregator and copies
 * their non-null Info, Status and Result texts into its text blocks. A timer keeps a clock text
 * updated with the current short time.
 */
using PrismApp.Contract;
using PrismApp.Events;
using Prism.Events;
using System;
using System.Threading;
using System.Windows.Controls;

namespace PrismView.View
{
	/// <summary>
	/// Interaction logic for AppStatusBar.xaml
	/// </summary>
	public partial class AppStatusBar : UserControl, IAppStatusBar
	{
    protected readonly IEventAggregator _eventAggregator;
    protected Timer _timer;


		/// <summary>
		/// This constructor alone sets up neither the subscription nor the timer.
		/// </summary>
		public AppStatusBar()
		{
			InitializeComponent();
		}

		public AppStatusBar(IEventAggregator eventAggregator) : this()
		{
      _eventAggregator = eventAggregator;
      _eventAggregator.GetEvent<StatusItemEvent>().Subscribe( OnSubscribe );

			// A System.Threading.Timer fires at once and then every 10 ms on a thread-pool thread.
			// The callback queues the update on the Dispatcher because the text blocks may only be
			// touched on their UI thread.
			_timer = new Timer( timerCallback, null, 0, 10);
		}

		//===============================================================================
		private void timerCallback( object state )
		{
			this.Dispatcher.BeginInvoke( new Action( doIt ) );
		}
		//===============================================================================
		private void doIt()
		{
			txtZeit.Text = System.DateTime.Now.ToShortTimeString();
		}

    private void OnSubscribe( StatusItem obj )
    {
      // A null field leaves its text unchanged, so a publisher can update one field alone; an
      // empty string clears it.
      if ( obj.Info != null )
      {
        txtInfo.Text = obj.Info;
      }
      if ( obj.Status != null )
      {
        txtStatus.Text = obj.Status;
      }
      if ( obj.Result != null )
      {
        txtResult.Text = obj.Result;
      }
    }
	}
}
