namespace PrismApp.Contract
{
  /// <summary>
  /// Marks the search bar view.
  /// </summary>
  public interface ISearchBar
  {
  }
}
