/*
 * Folder dialog contract taking title, text and start, returning a string.
 */
namespace PrismApp.Contract.Dialog
{
  public interface IOpenFolder
  {
    string ShowDialog(string title, string text, string start);
  }
}
