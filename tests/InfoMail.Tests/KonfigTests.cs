/*
 * Tests how mail directories are opened by key, and the config commands that add, rename, move,
 * delete and save them. It also checks that changed options are written on cleanup and that a
 * wrong licence is handled. Everything runs through a view model over a disposable environment.
 * The folder, text and yes/no answer that the commands' dialogs return are preset on the
 * environment before each command runs.
 */
using System;
using System.IO;
using System.Linq;

using InfoMail.Contract;
using InfoMail.Model;
using Xunit;

namespace InfoMail.Tests
{
    /// <summary>
    /// Mail directories, options and licence through the view model.
    /// </summary>
    public class KonfigTests
    {
        [Fact]
        public void LoadConfig_OeffnetVerzeichnisDesKeys()
        {
            using ( var u = new MailUmgebung() )
            {
                var dirs = u.Konfig( "A", "B" );
                u.Optionen( dirs[1], o => o.SmtpServer = "smtp.b.example" );
                File.WriteAllLines( Path.Combine( dirs[1], "Blacklist.txt" ), new[] { "spam.example", "x@y.example", "" } );

                // The key "b" opens directory "B", so key lookup ignores case.
                var vm = u.ViewModel( "b" );

                Assert.Equal( dirs[1], vm.Lokal.CurrentMail.Dir );
                Assert.Equal( "smtp.b.example", vm.Lokal.CurrentMail.Optionen.SmtpServer );
                // Loading creates a folder for the current year in the opened directory.
                Assert.True( Directory.Exists( Path.Combine( dirs[1], DateTime.Now.Year.ToString() ) ) );
                Assert.Contains( "DEMO", vm.Titel );
                // Blacklist.txt is moved into the options: bare domains get a "*@" prefix, the
                // blank line is dropped, and the text file is deleted.
                Assert.Equal( new[] { "*@spam.example", "x@y.example" }, vm.Lokal.CurrentMail.Optionen.Blacklist );
                Assert.False( File.Exists( Path.Combine( dirs[1], "Blacklist.txt" ) ) );
                // The moved list is written to the options file, not just kept in memory.
                Assert.Equal( 2, NotificationBase.Load<MailOptionen>( Path.Combine( dirs[1], IM_Defines.OPTION_DATEI ) ).Blacklist.Count );
            }
        }

        [Fact]
        public void KonfigBefehle_AendernVerzeichnisseUndSpeichern()
        {
            using ( var u = new MailUmgebung() )
            {
                var dirs = u.Konfig( "A" );
                u.Optionen( dirs[0], o => o.SmtpServer = "smtp.a.example" );
                var vm = u.ViewModel( "A" );
                var neu = Path.Combine( u.Basis, "Neu" );

                u.Dialoge.Ordner = neu;
                // The new folder is added under its folder name, becomes the active entry, and
                // receives the options of the current directory.
                vm.DoNewConfig.Execute();
                Assert.Equal( new[] { "A", "Neu" }, vm.Lokal.DirItems.Select( d => d.Key ) );
                Assert.Equal( neu, vm.Lokal.AktMail.Dir );
                Assert.Equal( "smtp.a.example", NotificationBase.Load<MailOptionen>( Path.Combine( neu, IM_Defines.OPTION_DATEI ) ).SmtpServer );

                u.Dialoge.Text = "Zweit";
                vm.DoEditKeyConfig.Execute();
                u.Dialoge.Text = Path.Combine( u.Basis, "Pfad" );
                // Moving the path to a folder that does not exist creates it.
                vm.DoEditPath.Execute();
                Assert.True( Directory.Exists( u.Dialoge.Text ) );

                // Selects "A" for deletion; the first attempt is answered no and keeps both
                // entries.
                vm.Lokal.AktMail = vm.Lokal.DirItems[0];
                u.Dialoge.Antwort = false;
                vm.DoDelConfig.Execute();
                Assert.Equal( 2, vm.Lokal.DirItems.Count );
                u.Dialoge.Antwort = true;
                vm.DoDelConfig.Execute();
                // Once "A" is deleted, the renamed entry becomes current.
                Assert.Equal( "Zweit", vm.Lokal.CurrentMail.Key );

                vm.DoSaveConfig.Execute();
                var gelesen = InfoMailConfig.Load( "zweit" );
                Assert.Equal( "Zweit", gelesen.DirItems.Single().Key );
                // The saved config holds only the renamed entry, with its moved path.
                Assert.Equal( u.Dialoge.Text, gelesen.CurrentMail.Dir );
            }
        }

        [Fact]
        public void Cleanup_SpeichertGeaenderteOptionen()
        {
            using ( var u = new MailUmgebung() )
            {
                var dirs = u.Konfig( "A" );
                var vm = u.ViewModel( "A" );

                // The option is changed without saving, so only Cleanup can have written it.
                vm.Lokal.CurrentMail.Optionen.MaxMail = 50;
                vm.Cleanup();

                Assert.Equal( 50, NotificationBase.Load<MailOptionen>( Path.Combine( dirs[0], IM_Defines.OPTION_DATEI ) ).MaxMail );
            }
        }

        [Fact]
        public void Lizenz_FalscheNummerWirdNichtGespeichert()
        {
            using ( var u = new MailUmgebung() )
            {
                u.Konfig( "A" );
                var vm = u.ViewModel( "A" );

                // For this number, TestLizenz returns an empty string and GetLizenz returns true.
                // Still, the number is not stored, and the title keeps showing DEMO.
                u.Dialoge.Fenster = dlg =>
                {
                    Assert.Equal( "", dlg.TestLizenz( "kunde@firma.de", "1234-5678-9012-3456", dlg.AktVersion.Major ) );
                    Assert.True( dlg.GetLizenz( "Kunde", "kunde@firma.de", "1234-5678-9012-3456" ) );
                    return true;
                };
                vm.DoRegister.Execute();

                Assert.Equal( "Konfigdatei gespeichert", vm.StatusBar.InfoText );
                Assert.Equal( "", vm.Lokal.CurrentMail.Optionen.LizNummer );
                Assert.Contains( "DEMO", vm.Titel );
            }
        }
    }
}
