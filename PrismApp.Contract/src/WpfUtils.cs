/*
 * Static WPF helpers that check process bitness and the current user, domain and machine names,
 * and pump the dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Threading;


namespace PrismApp.Contract
{
  public class WpfUtils
  {
    /// <summary>
    /// A pointer size of 8 bytes means a 64-bit process.
    /// </summary>
    static public bool Is64BitAppl { get => IntPtr.Size==8; }
    /// <summary>
    /// Upper-casing makes each name comparison case-insensitive.
    /// </summary>
    static public bool IsMagic => (Environment.UserName.ToUpper()=="DEVUSER"&&Environment.UserDomainName.ToUpper()=="DEVDOMAIN")||(Environment.UserName.ToUpper()=="DEVUSER"&&Environment.MachineName.ToUpper()=="DEVHOST1")||(Environment.UserName.ToUpper()=="DEVUSER"&&Environment.MachineName.ToUpper()=="DEVHOST2")||(Environment.UserName.ToUpper()=="DEVLOGIN"&&Environment.UserDomainName.ToUpper()=="CORPDOMAIN");
    static public bool IsIxtatec => Environment.UserDomainName.ToUpper()=="CUSTOMERDOMAIN";
    public static void DoEvents()
    {
      // An empty Background-priority invoke returns only after higher-priority queued work has
      // run; it does nothing without an Application.
      if (Application.Current!=null)
        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate { }));
    }
  }
}
