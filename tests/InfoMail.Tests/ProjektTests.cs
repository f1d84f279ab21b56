/*
 * Each test builds a throwaway mail directory with MailUmgebung, writes yearly project folders
 * into it, and opens an InfoMailViewModel on it through LoadConfig. The test then drives the view
 * model's commands and project selection, and checks both the view model state and the files on
 * disk. ABC and Anhaengen set up the shared starting point: three projects with B loaded, plus one
 * attachment picked through the stubbed open-file dialog. The using block ends with Dispose, which
 * restores the previous local configuration and removes the temporary tree.
 */
using System;
using System.IO;
using System.Linq;

using InfoMail.Model;
using mailViewModel;
using Xunit;

namespace InfoMail.Tests
{
    /// <summary>
    /// Yearly projects and their attachments through the view model.
    /// </summary>
    public class ProjektTests
    {
        // Projects A, B, C of last year with one address each; B is remembered and loaded.
        private static InfoMailViewModel ABC( MailUmgebung u, out string dir )
        {
            // Konfig writes one mail directory per key, so index 0 is the folder for key "M".
            dir = u.Konfig( "M" )[0];
            foreach ( var n in new[] { "A", "B", "C" } )
                u.Projekt( dir, u.Jahr, n, n.ToLower() + "@mail.example" );

            // The options must be written before ViewModel is called, because LoadConfig reads
            // them to pick year u.Jahr and project B.
            u.Optionen( dir, o => { o.LastJahr = u.Jahr; o.LastProjekt = "B"; } );
            // Registers the Dialoge stub in a new Unity container behind the service locator, then
            // calls LoadConfig("M").
            return u.ViewModel( "M" );
        }

        // Adds a new file outside the project, chosen in the open-file dialog.
        private static string Anhaengen( MailUmgebung u, InfoMailViewModel vm )
        {
            // The path lies under Basis, next to the mail directory rather than inside any project
            // folder, and the stubbed IOpenFile.ShowDialog returns it.
            u.Dialoge.Datei = Path.Combine( u.Basis, "Preise.pdf" );
            // The file has to exist, since Anhang_NurVorhandenUndEinmalGelistet_Entfernen expects
            // a missing path to be left off the list.
            File.WriteAllText( u.Dialoge.Datei, "PDF" );
            vm.BtnAddAttachment.Execute();
            return u.Dialoge.Datei;
        }

        [Fact]
        public void LoadConfig_LaedtGemerktesProjektMitAdressen()
        {
            using ( var u = new MailUmgebung() )
            {
                var vm = ABC( u, out _ );

                Assert.Equal( "B", vm.CurrentProject.Name );
                Assert.Equal( u.Jahr, vm.CurrentProject.Jahr );
                // Only B's list is expected, not the addresses of A or C.
                Assert.Equal( new[] { "b@mail.example" }, vm.Adressen.Select( a => a.EMAIL ) );
            }
        }

        [Fact]
        public void LoadConfig_OhneGemerktesProjekt_LaedtLetztesProjektDesLetztenJahres()
        {
            using ( var u = new MailUmgebung() )
            {
                var dir = u.Konfig( "M" )[0];
                // Z sits in the earlier year, so it must lose to the projects of u.Jahr.
                u.Projekt( dir, u.Jahr - 1, "Z" );
                u.Projekt( dir, u.Jahr, "A" );
                u.Projekt( dir, u.Jahr, "B" );

                // With no remembered project, B is expected: u.Jahr is later than u.Jahr - 1, and
                // within that year B comes after A.
                Assert.Equal( "B", u.ViewModel( "M" ).CurrentProject.Name );
            }
        }

        [Fact]
        public void NewProjekt_LegtProjektAusVorlageAnUndWaehltEsAus()
        {
            using ( var u = new MailUmgebung() )
            {
                var dir = u.Konfig( "M" )[0];
                // The template is a folder named "Standard" under Vorlagen in the mail directory,
                // which the third argument of NewProjekt refers to.
                var vorlage = Path.Combine( dir, "Vorlagen", "Standard" );
                Directory.CreateDirectory( vorlage );
                File.WriteAllText( Path.Combine( vorlage, "Brief.html" ), "<html/>" );
                File.WriteAllText( Path.Combine( vorlage, "Brief.txt" ), "Text" );
                var vm = u.ViewModel( "M" );

                vm.NewProjekt( "Herbst", u.Jahr, "Standard" );

                var pfad = Path.Combine( dir, u.Jahr.ToString(), "Herbst" );
                // Besides the project file, the template's files are expected to be copied into
                // <dir>\<jahr>\Herbst.
                Assert.True( File.Exists( Path.Combine( pfad, "MailInfo.pmx" ) ) );
                Assert.True( File.Exists( Path.Combine( pfad, "Brief.txt" ) ) );
                Assert.Equal( "Herbst", vm.Projekte.SelectedProjekt );
                Assert.Equal( "Herbst", vm.CurrentProject.Name );
                // DateiHTML must point at the copy inside the new project, not at the template.
                Assert.Equal( Path.Combine( pfad, "Brief.html" ), vm.CurrentProject.DateiHTML );
            }
        }

        [Fact]
        public void NewProjekt_VorhandenerName_UeberschreibtNichts_NameDesVorjahrsWirdGeladen()
        {
            using ( var u = new MailUmgebung() )
            {
                var vm = ABC( u, out var dir );
                Anhaengen( u, vm );
                // Saving first puts exactly one attachment into B's project file on disk.
                vm.DoSaveProjekt.Execute();

                vm.NewProjekt( "B", u.Jahr, "" );
                // Reading the file back still shows that one attachment, so creating an existing
                // name in the same year must not overwrite it.
                Assert.Single( Projekt.Load( Path.Combine( dir, u.Jahr.ToString(), "B", "MailInfo.pmx" ) ).Dateien );

                // Again under last year's name, which is the one selected.
                vm.NewProjekt( "B", u.Jahr + 1, "" );
                Assert.True( File.Exists( Path.Combine( dir, ( u.Jahr + 1 ).ToString(), "B", "MailInfo.pmx" ) ) );
                // The new year's B is loaded instead, with no attachments carried over.
                Assert.Equal( u.Jahr + 1, vm.CurrentProject.Jahr );
                Assert.Empty( vm.CurrentProject.Dateien );
            }
        }

        [Fact]
        public void ProjektAuswahl_LaedtProjekt()
        {
            using ( var u = new MailUmgebung() )
            {
                var vm = ABC( u, out var dir );

                // Setting the selection by itself is expected to load the project, with no
                // separate load call.
                vm.Projekte.SelectedProjekt = "C";

                Assert.Equal( "C", vm.CurrentProject.Name );
                Assert.Equal( "c@mail.example", vm.Adressen.Single().EMAIL );

                // an unreadable project file loads as an empty project of its folder
                File.WriteAllText( Path.Combine( dir, u.Jahr.ToString(), "A", "MailInfo.pmx" ), "kaputt" );
                vm.Projekte.SelectedProjekt = "A";
                Assert.Equal( "A", vm.CurrentProject.Name );
                // The address comes from the list that MailUmgebung.Projekt saved next to the
                // project file, so it survives a corrupt MailInfo.pmx.
                Assert.Equal( "a@mail.example", vm.Adressen.Single().EMAIL );

                // a year without projects selects none
                Assert.False( vm.RefreshProjekte( u.Jahr + 1 ) );
            }
        }

        [Fact]
        public void ProjektAuswahl_ProjektdateiFehlt_KeineDateiImArbeitsverzeichnis()
        {
            using ( var u = new MailUmgebung() )
            {
                var vm = ABC( u, out var dir );
                // C keeps its folder and address list but loses its project file.
                File.Delete( Path.Combine( dir, u.Jahr.ToString(), "C", "MailInfo.pmx" ) );
                var alt = Environment.CurrentDirectory;
                // With the working directory at Basis, any write through a bare relative
                // "MailInfo.pmx" would appear at the path checked below.
                Environment.CurrentDirectory = u.Basis;
                try
                {
                    vm.Projekte.SelectedProjekt = "C";
                }
                finally
                {
                    // Restored in finally so a failure cannot leave other tests in Basis, which
                    // Dispose deletes.
                    Environment.CurrentDirectory = alt;
                }

                // A project without its file is not loaded, so B stays current.
                Assert.Equal( "B", vm.CurrentProject.Name );
                Assert.False( File.Exists( Path.Combine( u.Basis, "MailInfo.pmx" ) ) );
            }
        }

        [Fact]
        public void Speichern_NachAenderung_SchreibtProjektUndNimmtMarkeWeg()
        {
            using ( var u = new MailUmgebung() )
            {
                var vm = ABC( u, out _ );
                // A freshly loaded project has no changes, so saving is disabled.
                Assert.False( vm.DoSaveProjekt.CanExecute() );

                var datei = Anhaengen( u, vm );
                // The " *" suffix on the title marks unsaved changes.
                Assert.EndsWith( " *", vm.Titel );
                Assert.True( vm.DoSaveProjekt.CanExecute() );

                vm.DoSaveProjekt.Execute();
                // Reads the saved file back to confirm the list holds exactly the added path.
                Assert.Equal( new[] { datei }, Projekt.Load( Path.Combine( vm.CurrentProject.ProjektPfad, "MailInfo.pmx" ) ).Dateien );
                Assert.DoesNotContain( "*", vm.Titel );
                Assert.False( vm.DoSaveProjekt.CanExecute() );
            }
        }

        [Fact]
        public void Rueckgaengig_LaedtDasselbeProjektOhneAenderung()
        {
            using ( var u = new MailUmgebung() )
            {
                var vm = ABC( u, out _ );
                Anhaengen( u, vm );

                // Undo reloads B from disk, which drops the unsaved attachment.
                vm.DoUndoProjekt.Execute();

                Assert.Equal( "B", vm.CurrentProject.Name );
                Assert.Empty( vm.CurrentProject.Dateien );
                Assert.DoesNotContain( "*", vm.Titel );
                Assert.False( vm.DoUndoProjekt.CanExecute() );

                // Selecting another project must still work after undo.
                vm.Projekte.SelectedProjekt = "C";
                Assert.Equal( "C", vm.CurrentProject.Name );
            }
        }

        [Fact]
        public void Loeschen_NurNachJa_EntferntOrdnerUndLaedtAnderesProjekt()
        {
            using ( var u = new MailUmgebung() )
            {
                var vm = ABC( u, out var dir );
                var pfad = vm.CurrentProject.ProjektPfad;

                // Antwort is what the stubbed ShowMessage returns, so false declines the deletion.
                u.Dialoge.Antwort = false;
                vm.DoDelProjekt.Execute();
                Assert.True( Directory.Exists( pfad ) );

                u.Dialoge.Antwort = true;
                vm.DoDelProjekt.Execute();
                Assert.False( Directory.Exists( pfad ) );
                // After B goes, A is loaded and the list keeps its order without B.
                Assert.Equal( "A", vm.CurrentProject.Name );
                Assert.Equal( new[] { "A", "C" }, vm.Projekte.Projects );

                vm.Projekte.SelectedProjekt = "C";
                Assert.Equal( "C", vm.CurrentProject.Name );

                // the year's last project gone: the last year's last project is loaded
                u.Projekt( dir, u.Jahr - 1, "Alt" );
                // The first call deletes C and the second the project loaded after it, which
                // empties u.Jahr, so Alt from u.Jahr - 1 must be loaded.
                vm.DoDelProjekt.Execute();
                vm.DoDelProjekt.Execute();
                Assert.Equal( "Alt", vm.CurrentProject.Name );
                Assert.Equal( u.Jahr - 1, vm.CurrentProject.Jahr );
            }
        }

        [Fact]
        public void Anhang_NurVorhandenUndEinmalGelistet_Entfernen()
        {
            using ( var u = new MailUmgebung() )
            {
                var vm = ABC( u, out _ );
                var datei = Anhaengen( u, vm );
                // The same file chosen a second time must not be listed twice.
                vm.BtnAddAttachment.Execute();
                u.Dialoge.Datei = Path.Combine( u.Basis, "fehlt.pdf" );
                vm.BtnAddAttachment.Execute();

                Assert.Equal( new[] { datei }, vm.CurrentProject.Dateien );
                // The rejected missing file is named in the status bar.
                Assert.Contains( "fehlt.pdf", vm.StatusBar.InfoText );

                // Removal is called with the bare file name, not the full path.
                vm.BtnRemoveAttachment.Execute( "Preise.pdf" );
                Assert.Empty( vm.CurrentProject.Dateien );
            }
        }

        [Fact]
        public void Anhang_HochladenListetKopieImProjekt()
        {
            using ( var u = new MailUmgebung() )
            {
                var vm = ABC( u, out _ );
                Anhaengen( u, vm );

                // The upload copies the attachment into the project folder and replaces the listed
                // path with the copy's path.
                vm.BtnUploadAttachment.Execute();

                var kopie = Path.Combine( vm.CurrentProject.ProjektPfad, "Preise.pdf" );
                Assert.Equal( "PDF", File.ReadAllText( kopie ) );
                Assert.Equal( new[] { kopie }, vm.CurrentProject.Dateien );
            }
        }

        [Fact]
        public void Anhang_AktualisierenEntferntGeloeschteDatei()
        {
            using ( var u = new MailUmgebung() )
            {
                var vm = ABC( u, out _ );
                // The file is deleted on disk after it was listed, so only a requery can notice.
                File.Delete( Anhaengen( u, vm ) );

                vm.BtnRequerryAttachment.Execute();

                Assert.Empty( vm.CurrentProject.Dateien );
            }
        }
    }
}
