/*
 * Open-file dialog contract: title, file name and filter in, string out.
 */
namespace PrismApp.Contract.Dialog
{
  public interface IOpenFile
  {
    string ShowDialog(string title, string file, string filter);
  }
}
