/*
 * Contract for integer input with a preset value; bounds default to 0 to 100.
 */
namespace PrismApp.Contract.Dialog
{
  public interface IGetInt
  {
    int ShowDialog(string text, int standard, string caption = "Eingabe", int max = 100, int min = 0);
  }
}
