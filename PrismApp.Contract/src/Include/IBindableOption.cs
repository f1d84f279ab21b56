/*
 * Contract for settings that track changes, reset to defaults and save.
 */
namespace PrismApp.Contract.Include
{
  public interface IBindableOption
  {
    bool IsModified { get; set; }
    string KonfigDatei { get; set; }
    string KonfigPfad { get; }
    void Default();
    bool Save(string FileName = "");
  }
}
