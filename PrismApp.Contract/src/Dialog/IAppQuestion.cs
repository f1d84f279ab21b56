/*
 * Contract for asking a question by text and caption, returning bool.
 */
namespace PrismApp.Contract.Dialog
{
  public interface IAppQuestion
  {
    bool ShowMessage(string text, string caption = "Frage");
  }
}
