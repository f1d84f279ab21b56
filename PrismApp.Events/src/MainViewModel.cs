/*
 * Bindable main view model whose virtual Initialize does nothing unless overridden.
 */
using Prism.Mvvm;
using PrismApp.Contract;

namespace PrismApp.Events
{
  public class MainViewModel : BindableBase, IMainViewModel
  {
    public virtual void Initialize()
    {
    }
  }
}
