using Prism.Events;


namespace PrismApp.Events
{
  /// <summary>
  /// Event, der beim Schreiben einer Statusmeldung ausgelöst wird
  /// Transport der Statusmeldung über [StatusItem]
  /// </summary>
  public class StatusItemEvent : PubSubEvent<StatusItem> { }
}
