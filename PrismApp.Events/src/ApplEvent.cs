/*
 * Shares one Prism event aggregator through a single static instance, so every publisher and
 * subscriber reaching it uses the same hub.
 */
using Prism.Events;


namespace PrismApp.Events
{
  public sealed class ApplEvent
  {


    static readonly ApplEvent eventInstance = new ApplEvent();

    IEventAggregator eventAggregator;
    public static ApplEvent EventInstance
    {
      get { return eventInstance; }
    }

    public IEventAggregator EventAggregator
    {
      // Creates the aggregator on first read and reuses it afterwards.
      get { if (eventAggregator == null) eventAggregator = new EventAggregator(); return eventAggregator; }
    }

    ApplEvent()
    {

    }
  }
}
