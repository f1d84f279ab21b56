using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using CommonServiceLocator;
using InfoMail.Contract;
using InfoMail.Model;
using mailView.Dialog;
using mailViewModel;
using Prism.Unity;
using PrismApp.Contract.Dialog;
using Unity;
using Xunit;

// The tests share the local configuration file and the service locator.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace InfoMail.Tests
{
    /// <summary>
    /// Answers the dialogs the view model asks through the service locator, as the test sets them.
    /// </summary>
    public class Dialoge : IAppQuestion, IGetString, IOpenFile, IOpenFolder, IColumnMappingDialog, IRegistrierDialog
    {
        public bool Antwort = true;
        public string Text;
        public string Datei = "";
        public string Ordner;
        public Func<csvMapping, csvMapping> Mapping = m => m;
        public List<string> Fragen = new List<string>();
        public Func<IInfoMailViewModel, bool> Fenster = vm => true;

        public bool ShowMessage( string text, string caption = "Frage" )
        {
            Fragen.Add( text );
            return Antwort;
        }

        public string ShowDialog( string text, string standard, string caption = "Eingabe" ) => Text ?? standard;

        string IOpenFile.ShowDialog( string title, string file, string filter ) => Datei;

        string IOpenFolder.ShowDialog( string title, string text, string start ) => Ordner;

        public csvMapping ShowDialog( csvMapping Mapping ) => this.Mapping( Mapping );

        public bool ShowDialog( IInfoMailViewModel viewModel ) => Fenster( viewModel );
    }

    /// <summary>
    /// A temporary mail directory tree and the local configuration that names it; the previous
    /// local configuration is put back on Dispose.
    /// </summary>
    public class MailUmgebung : IDisposable
    {
        public readonly string Basis = Path.Combine( Path.GetTempPath(), "InfoMailTest_" + Guid.NewGuid().ToString( "N" ) );
        public readonly Dialoge Dialoge = new Dialoge();
        public readonly int Jahr = DateTime.Now.Year - 1;

        public MailUmgebung()
        {
            Directory.CreateDirectory( Basis );
            if ( File.Exists( IM_Util.LokalConfigDatei() ) )
                _sicherung = File.ReadAllBytes( IM_Util.LokalConfigDatei() );
        }

        /// <summary>
        /// Writes the local configuration with one mail directory per key (folders created) and
        /// returns the directories.
        /// </summary>
        public string[] Konfig( params string[] Keys )
        {
            var cfg = new InfoMailConfig();
            foreach ( var key in Keys )
            {
                var dir = Path.Combine( Basis, key );
                Directory.CreateDirectory( dir );
                cfg.DirItems.Add( new InfoMailDirItem { Key = key, Dir = dir } );
            }

            cfg.Save();
            return cfg.DirItems.Select( d => d.Dir ).ToArray();
        }

        /// <summary>
        /// Writes the mail options of a mail directory.
        /// </summary>
        public MailOptionen Optionen( string Dir, Action<MailOptionen> Setzen )
        {
            var opt = new MailOptionen { Root = Dir };
            Setzen( opt );
            opt.Save( "" );
            return opt;
        }

        /// <summary>
        /// Creates &lt;dir&gt;\&lt;jahr&gt;\&lt;name&gt; with MailInfo.pmx, an HTML and a TXT file and
        /// the address list.
        /// </summary>
        public string Projekt( string Dir, int Jahr, string Name, params string[] Mails )
        {
            var pfad = Path.Combine( Dir, Jahr.ToString(), Name );
            Directory.CreateDirectory( pfad );
            new Projekt { ProjektPfad = pfad }.Save();
            File.WriteAllText( Path.Combine( pfad, "Info.html" ), "<html><body><p>Hallo " + Name + "</p></body></html>" );
            File.WriteAllText( Path.Combine( pfad, "Info.txt" ), "Hallo " + Name );
            Mails.Select( m => new Adresse { ID = IM_Util.NewGuid(), NAME = m.Split( '@' )[0], EMAIL = m, MAIL_STATUS = "" } )
                 .ToList().SaveAdressen( pfad );
            return pfad;
        }

        /// <summary>
        /// The view model as the program joins it: the dialogs come from the service locator,
        /// LoadConfig opens the mail directory of the key.
        /// </summary>
        public InfoMailViewModel ViewModel( string Key )
        {
            var container = new UnityContainer();
            container.RegisterInstance<IAppQuestion>( Dialoge );
            container.RegisterInstance<IGetString>( Dialoge );
            container.RegisterInstance<IOpenFile>( Dialoge );
            container.RegisterInstance<IOpenFolder>( Dialoge );
            container.RegisterInstance<IColumnMappingDialog>( Dialoge );
            container.RegisterInstance<IRegistrierDialog>( Dialoge );
            container.RegisterType<IProgrammDialog, ProgrammDialog>();
            ServiceLocator.SetLocatorProvider( () => new UnityServiceLocatorAdapter( container ) );

            var vm = new InfoMailViewModel();
            vm.LoadConfig( Key );
            return vm;
        }

        public void Dispose()
        {
            if ( _sicherung != null )
                File.WriteAllBytes( IM_Util.LokalConfigDatei(), _sicherung );
            else
                File.Delete( IM_Util.LokalConfigDatei() );

            Directory.Delete( Basis, true );
        }

        private readonly byte[] _sicherung;
    }

    /// <summary>
    /// Debian's aiosmtpd on 127.0.0.1 at a free port, writing each mail it gets into a Maildir.
    /// </summary>
    public class SmtpServer : IDisposable
    {
        public readonly int Port;
        public readonly string Maildir = Path.Combine( Path.GetTempPath(), "InfoMailSmtp_" + Guid.NewGuid().ToString( "N" ) );

        public SmtpServer()
        {
            var frei = new TcpListener( IPAddress.Loopback, 0 );
            frei.Start();
            Port = ( (IPEndPoint) frei.LocalEndpoint ).Port;
            frei.Stop();

            foreach ( var d in new[] { "tmp", "new", "cur" } )
                Directory.CreateDirectory( Path.Combine( Maildir, d ) );

            _server = Process.Start( new ProcessStartInfo( "/usr/bin/python3",
                "-m aiosmtpd -n -l 127.0.0.1:" + Port + " -c aiosmtpd.handlers.Mailbox " + Maildir ) { UseShellExecute = false } );

            for ( var i = 0; i < 100; i++ )
            {
                try
                {
                    using ( new TcpClient( "127.0.0.1", Port ) )
                        return;
                }
                catch ( SocketException )
                {
                    Thread.Sleep( 100 );
                }
            }

            throw new Exception( "aiosmtpd startet nicht" );
        }

        /// <summary>
        /// The mails received so far, as raw text.
        /// </summary>
        public List<string> Mails()
        {
            return Directory.GetFiles( Path.Combine( Maildir, "new" ) ).Select( File.ReadAllText ).ToList();
        }

        public void Dispose()
        {
            if ( !_server.HasExited )
                _server.Kill();

            _server.WaitForExit();
            Directory.Delete( Maildir, true );
        }

        private readonly Process _server;
    }
}
