/*
 * Runs the Prism app: it registers interface-to-class pairs found by scanning a fixed set of
 * assemblies, then resolves the main window from the container. An unhandled UI-thread exception
 * is written out with its whole inner-exception chain, copied to the clipboard, shown in a message
 * box, and the application is shut down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using InfoMail.Model;
using Prism.Ioc;
using Prism.Unity;

namespace InfoMail
{
    public partial class App : PrismApplication
    {
        protected override Window CreateShell() {
            return this.Container.Resolve<MainWindow>();
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry) {
            // Only the files in this list that exist in the application's base directory are
            // scanned; missing ones are skipped silently.
            string[] ar = new string[] { "InfoMail.Contract.dll","mailViewModel.dll","PrismApp.View.dll", "mailView.dll","mailViewIG.dll"};
            List<string> aF = new List<string>();
            foreach (string s1 in ar) {
                string f = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, s1);
                if (System.IO.File.Exists(f)) aF.Add(f);
            }
            Dictionary<Type, Type> dic=new Dictionary<Type, Type>();
            foreach (string dateiname in aF) {
                string name = System.IO.Path.GetFileNameWithoutExtension(dateiname);

                if (name != null) {
                    // Loads by assembly name (the file name without .dll), not by the full path
                    // checked above.
                    Assembly a = Assembly.Load(name);
                    Type[] ta = a.GetTypes();
                    foreach (Type t in ta) {
                        if (t.IsPublic && !t.IsAbstract) {
                            Type [] tya = t.GetInterfaces();
                            foreach (Type tyb in tya) {
                                // A class is paired with an interface when the class name contains
                                // the interface name minus its first letter, e.g.
                                // IInfoMailViewModel gives "InfoMailViewModel", which matches the
                                // class InfoMailViewModel.
                                if (t.Name.Contains(tyb.Name.Remove(0, 1))) {
                                    // Two classes matching the same interface stop startup with an
                                    // exception naming that interface.
                                    if (dic.ContainsKey(tyb)) {
                                        throw new Exception(tyb.Name);
                                    }
                                    dic.Add(tyb, t);
                                }

                            }

                        }
                    }
                }
            }
            foreach (KeyValuePair<Type, Type> kv in dic) {
                containerRegistry.Register(kv.Key, kv.Value);
            }


        }
        /// <summary>
        /// Appends the message and stack trace of each exception in the chain, outermost first, by
        /// recursing into InnerException, and returns the same builder it was given.
        /// </summary>
        StringBuilder GetException(StringBuilder akt,Exception E) {
            
            string s = E.Message + Environment.NewLine + E.StackTrace.ToString();
            akt.AppendLine(s);
            StringBuilder sb = null;
            if (E.InnerException == null) { 
                sb = akt ;
            } else {
                sb = GetException(akt,E.InnerException);
            }
            return sb;
        }


        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
            StringBuilder sb=new StringBuilder();


            
            string s =  GetException(sb,  e.Exception).ToString() ;
            Clipboard.SetText(s);
            MessageBox.Show(s,"woy Fehler");
          
            // Shutdown follows whether or not the exception is marked handled.
            e.Handled = false;
            Application.Current.Shutdown();
        }
    }
}
