/*
 * Runs the address-list commands of the view model against a project built in a disposable mail
 * environment, then checks both the in-memory list and the list reloaded from the project folder.
 * Each test sets up the config, then the project files, and only then the view model, which
 * already holds the addresses when it is created. The first test covers duplicates, copy, delete,
 * new, save and delete-all behind a yes/no answer. The second resets the mail status of one
 * address and then of all.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using InfoMail.Contract;
using Xunit;

namespace InfoMail.Tests
{
    /// <summary>
    /// The address list commands of the view model on the loaded project.
    /// </summary>
    public class AdressenTests
    {
        [Fact]
        public void AdressBefehle_BearbeitenUndSpeichernDieListe()
        {
            using ( var u = new MailUmgebung() )
            {
                var dirs = u.Konfig( "A" );
                var pfad = u.Projekt( dirs[0], u.Jahr, "Info", "anna@x.de", "bert@x.de", "Anna@x.de" );
                var vm = u.ViewModel( "A" );
                // The third address differs from the first only in letter case, yet it is flagged
                // at load, so duplicate detection ignores case.
                Assert.Equal( "# Dublette", vm.Adressen[2].MAIL_STATUS );

                // Removing duplicates writes the file at once: the reload below already has two
                // entries, with no save command run.
                vm.DoAdresseDubletten.Execute();
                Assert.Equal( new[] { "anna@x.de", "bert@x.de" }, IM_Util.LoadAdressen( pfad ).Select( a => a.EMAIL ) );
                Assert.Equal( "2  Adressen gespeichert", vm.StatusBar.InfoText );

                vm.CurrentAdress = vm.Adressen[0];
                vm.DoAdresseCopy.Execute();
                // The copy is inserted directly after the original, with "_Kopie" appended to its
                // name.
                Assert.Equal( "anna_Kopie", vm.Adressen[1].NAME );
                var gemeldet = new List<string>();
                vm.PropertyChanged += ( s, e ) => gemeldet.Add( e.PropertyName );
                vm.CurrentAdress = vm.Adressen[1];
                Assert.Contains( "CurrentAdress", gemeldet );
                vm.DoAdresseDel.Execute();
                vm.DoAdresseNew.Execute();
                // After the delete and the new command, the copy is gone and the "[Neu]" entry
                // comes ahead of the two others.
                Assert.Equal( new[] { "[Neu]", "anna", "bert" }, vm.Adressen.Select( a => a.NAME ) );

                vm.DoAdressenSave.Execute();
                Assert.Equal( 3, IM_Util.LoadAdressen( pfad ).Count );

                // With the answer set to no, delete-all leaves all three addresses in place.
                u.Dialoge.Antwort = false;
                vm.DoAllAdrDel.Execute();
                Assert.Equal( 3, vm.Adressen.Count );
                u.Dialoge.Antwort = true;
                vm.DoAllAdrDel.Execute();
                Assert.Empty( IM_Util.LoadAdressen( pfad ) );
                // With the list empty, the save command is disabled.
                Assert.False( vm.DoAdressenSave.CanExecute() );
            }
        }

        [Fact]
        public void StatusZuruecksetzen_EinzelnUndAlle()
        {
            using ( var u = new MailUmgebung() )
            {
                var dirs = u.Konfig( "A" );
                var pfad = u.Projekt( dirs[0], u.Jahr, "Info", "anna@x.de", "bert@x.de" );
                // Log entries for both addresses create Mailer.Log, which the full reset must
                // remove.
                IM_Util.MailerLog( pfad, "anna", "anna@x.de" );
                IM_Util.MailerLog( pfad, "bert", "bert@x.de" );
                var vm = u.ViewModel( "A" );
                // Marks both addresses as sent in memory only; the single reset below saves the
                // whole list, so the first keeps its "! " status on disk.
                vm.Adressen.ToList().ForEach( a => a.SetSuccess() );

                vm.CurrentAdress = vm.Adressen[1];
                Assert.True( vm.DoAdresseReset.CanExecute() );
                vm.DoAdresseReset.Execute();
                Assert.Equal( new[] { true, false }, IM_Util.LoadAdressen( pfad ).Select( a => a.MAIL_STATUS.StartsWith( "! " ) ) );

                vm.DoAdressenReset.Execute();
                Assert.All( IM_Util.LoadAdressen( pfad ), a => Assert.Equal( "", a.MAIL_STATUS ) );
                Assert.False( File.Exists( Path.Combine( pfad, "Mailer.Log" ) ) );
                // The status text is asserted with two spaces after the count.
                Assert.Equal( "2  Adressen zurückgesetzt", vm.StatusBar.InfoText );
            }
        }
    }
}
