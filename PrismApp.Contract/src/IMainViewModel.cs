/*
 * Contract for a main view model exposing a single Initialize step.
 */
namespace PrismApp.Contract
{
  public interface IMainViewModel
  {
    void Initialize();
  }
}
