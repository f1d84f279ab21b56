using Prism.Events;
using System;


namespace PrismApp.Events
{
  /// <summary>
  /// Eine Message, die an StatusView (und: Protokollierung) geschickt wird
  /// </summary>
  public class StatusItem
  {
    /// <summary>
    /// Info, die im Linken Teil der Statusleiste angezeigt wird
    /// </summary>
    public String Info { get; set; }
    /// <summary>
    /// Status (Optional), die im Rechten Teil der Statusleiste angezeigt wird
    /// </summary>
    public String Status { get; set; }
    /// <summary>
    /// die Ergebnisse (Optional)
    /// Diese Message wird in der Detail-Ansicht angezeigt
    /// </summary>
    public String Result { get; set; }

    /// <summary>
    /// All three texts start null; Info is the left status text, Status the right, Result the
    /// detail text.
    /// </summary>
    public StatusItem()
    {
      this.Info = null;
      this.Status = null;
      this.Result = null;
    }

    public StatusItem(String info) : this()
    {
      this.Status = null;
      this.Info = info;
    }

    /// <summary>
    /// Result defaults to an empty string here, not null as in the other constructors.
    /// </summary>
    public StatusItem(String info, String status, String result = "")
    : this()
    {

      this.Status = status;
      this.Info = info;
      this.Result = result;
    }

  }
}
