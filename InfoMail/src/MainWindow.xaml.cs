/*
 * Main window that gets its view model from the container, makes it the binding context, starts it
 * on construction and cleans it up when the window closes. It also holds two helpers that read XML
 * files with XmlSerializer.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Xml.Serialization;
using InfoMail.Contract;
using InfoMail.Model;

namespace InfoMail
{
    public partial class MainWindow : Window
    {
        IInfoMailViewModel Context;
        /// <summary>
        /// Returns null when the file is missing or cannot be deserialized; errors are swallowed.
        /// </summary>
        public static T XmlLoad<T>( string fileName) where T : class, new() {
            if (File.Exists(fileName)) {

                using (StreamReader r = new StreamReader(fileName, Encoding.UTF8)) {
                    try {
                        return new XmlSerializer(typeof(T)).Deserialize(r) as T;
                    }
                    catch {
                    }
                }
            }

            return default(T);


    }
        /// <summary>
        /// Unlike XmlLoad, returns a fresh default InfoMailConfig rather than null when the local
        /// config file is missing or unreadable.
        /// </summary>
        private static InfoMailConfig LoadNew2()
        {
            string fileName = IM_Util.LokalConfigDatei();
            InfoMailConfig cfg = new InfoMailConfig();
            if (File.Exists(fileName))
            {
                try
                {
                    using (StreamReader r = new StreamReader(fileName, Encoding.UTF8))
                    {
                        cfg = (InfoMailConfig)new XmlSerializer(cfg.GetType()).Deserialize(r);
                    }
                }
                catch
                {
                }
            }
            return cfg;
        }
            public MainWindow(IInfoMailViewModel viewModel) {
            InitializeComponent();
            Context = viewModel;
            if (Context == null) 
                throw new Exception("Konnte View Model nicht laden");
            this.DataContext = Context;
            // Startup runs only after the DataContext is set.
            Context.Startup();
        }
     
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Context.Cleanup();
        }
    }       
}
