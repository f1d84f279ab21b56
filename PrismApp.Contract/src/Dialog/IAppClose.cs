/*
 * Contract for a message prompt that takes text and returns a bool.
 */
namespace PrismApp.Contract.Dialog
{
  public interface IAppClose
  {
    bool ShowMessage(string text);
  }
}
