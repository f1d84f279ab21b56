namespace PrismApp.Contract
{
  /// <summary>
  /// Marks the status bar view.
  /// </summary>
  public interface IAppStatusBar
  {
  }
}
