/*
 * Contract that takes a title string and returns a string result.
 */
namespace PrismApp.Contract.Dialog
{
  public interface IGetFile
  {
    string OpenFile(string titel);
  }
}
