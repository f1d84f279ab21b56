/*
 * Notification contract showing text with a type string, returning nothing.
 */
namespace PrismApp.Contract.Dialog
{
  public interface IShowNotify
  {
    void ShowMessage(string text, string typ);
  }
}
