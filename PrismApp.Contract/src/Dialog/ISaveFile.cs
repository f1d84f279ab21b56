/*
 * Save-file dialog contract with the same parameters as IOpenFile.
 */
namespace PrismApp.Contract.Dialog
{
  public interface ISaveFile
  {
    string ShowDialog(string title, string file, string filter);
  }
}
