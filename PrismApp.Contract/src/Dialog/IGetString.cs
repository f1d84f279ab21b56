/*
 * Contract for text input given a prompt, preset value and caption.
 */
namespace PrismApp.Contract.Dialog
{
  public interface IGetString
  {
    string ShowDialog(string text, string standard, string caption = "Eingabe");
  }
}
