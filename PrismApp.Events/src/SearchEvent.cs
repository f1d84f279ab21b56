using Prism.Events;
using System;



namespace PrismApp.Events
{
  /// <summary>
  /// Event, der beim Auswählen einer Suchstring ausgelöst wird
  /// Transport des Suchstrings über [String]
  /// </summary>
  public class SearchSetEvent : PubSubEvent<string> { }
  /// <summary>
  /// Event, der ausgelöst wird, wenn der Suchstring angenommen wird
  /// Transport des Suchstrings über [String]
  /// </summary>
  public class SearchItemEvent : PubSubEvent<string> { }
}
