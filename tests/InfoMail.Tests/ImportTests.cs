/*
 * Imports addresses into the loaded project through the view model: a CSV or plain mail list
 * picked in the file dialog, a vCard file, and an external import program. CSV import takes two
 * steps. DoGetCSVDatei reads the file and, for a header it does not know yet, calls the mapping
 * dialog; DoGetImportCSV then adds the valid new addresses. The tests check which rows are taken
 * and the resulting status text, and that a chosen mapping is remembered in csvImport.Config
 * across sessions. Datei writes every input file into the environment's base folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

using InfoMail.Contract;
using InfoMail.Model;
using Xunit;

namespace InfoMail.Tests
{
    /// <summary>
    /// Address imports (CSV, plain list, vCard, import program) through the view model.
    /// </summary>
    public class ImportTests
    {
        /// <summary>
        /// These column names equal the mapping field names, so the default mapping fills every
        /// field.
        /// </summary>
        private const string Kopf = "Anrede;Vorname;Name;Firma;E-Mail";

        private static string Datei( MailUmgebung u, string name, params string[] zeilen )
        {
            var datei = Path.Combine( u.Basis, name );
            // Rows are joined with "\n" and followed by a trailing newline, so the last row ends
            // like the others.
            File.WriteAllText( datei, string.Join( "\n", zeilen ) + "\n" );
            return datei;
        }

        [Fact]
        public void CsvImport_NeuesLayout_ZuordnungWirdGespeichertUndGueltigeAdressenKommenDazu()
        {
            using ( var u = new MailUmgebung() )
            {
                var dir = u.Konfig( "A" )[0];
                u.Projekt( dir, u.Jahr, "P1", "alt@firma.de" );
                var vm = u.ViewModel( "A" );
                csvMapping erhalten = null;
                // The callback records the mapping it is offered and returns it unchanged, since
                // the assignment's value is the mapping itself.
                u.Dialoge.Mapping = m => erhalten = m;
                u.Dialoge.Datei = Datei( u, "a.csv", Kopf, "Herr;Hans;Müller;Müller GmbH;hans@mueller.de",
                    "Frau;Eva;Schmidt;;eva@schmidt", "Frau;Anna;Meier;Meier AG;anna@meier.de", "Herr;Hans;Müller;;HANS@mueller.de" );

                vm.DoGetCSVDatei.Execute();
                Assert.Equal( new[] { "Anrede", "Vorname", "Name", "Firma", "E-Mail" },
                    new[] { erhalten.Anrede, erhalten.Vorname, erhalten.Name, erhalten.Firma, erhalten.EMail } );
                Assert.True( vm.DoGetImportCSV.CanExecute() );
                vm.DoGetImportCSV.Execute();

                Assert.Equal( "2 Adressen eingelesen", vm.StatusBar.InfoText );
                var hans = vm.Adressen.Single( a => a.EMAIL == "hans@mueller.de" );
                Assert.Equal( new[] { "Herr", "Hans", "Müller", "Müller GmbH" }, new[] { hans.ANREDE, hans.VORNAME, hans.NAME, hans.FIRMA } );
                // Imported addresses are appended after the existing one, in file order.
                Assert.Equal( new[] { "alt@firma.de", "hans@mueller.de", "anna@meier.de" }, vm.Adressen.Select( a => a.EMAIL ) );
                Assert.True( File.Exists( Path.Combine( dir, "csvImport.Config" ) ) );

                // A new session knows the layout: no mapping dialog for the next file.
                vm = u.ViewModel( "A" );
                // A throwing mapping dialog proves that a fresh view model reuses the stored
                // layout for the same header.
                u.Dialoge.Mapping = m => throw new Exception( "Zuordnung gefragt" );
                u.Dialoge.Datei = Datei( u, "b.csv", Kopf, "Herr;Max;Muster;;max@muster.de" );
                vm.DoGetCSVDatei.Execute();
                vm.DoGetImportCSV.Execute();
                Assert.Equal( "1 Adressen eingelesen", vm.StatusBar.InfoText );

                // a mapping without the mail column imports nothing
                u.Dialoge.Mapping = m => { m.EMail = ""; return m; };
                u.Dialoge.Datei = Datei( u, "c.csv", "Name;Mail", "Muster;muster@firma.de" );
                vm.DoGetCSVDatei.Execute();
                vm.DoGetImportCSV.Execute();
                Assert.Equal( "Keine Adressen eingelesen", vm.StatusBar.InfoText );
            }
        }

        [Fact]
        public void CsvImport_EinfacheMailListe_OhneZuordnungUndOhneBekannteMails()
        {
            using ( var u = new MailUmgebung() )
            {
                var dir = u.Konfig( "A" )[0];
                // "kaputt" is not a valid address, yet it stays in the list after import.
                u.Projekt( dir, u.Jahr, "P1", "alt@firma.de", "kaputt" );
                var vm = u.ViewModel( "A" );
                u.Dialoge.Datei = Datei( u, "liste.txt", "neu@firma.de", "", "ALT@firma.de", "kein-mail" );

                vm.DoGetCSVDatei.Execute();

                Assert.False( vm.DoMapCSV.CanExecute() );
                Assert.True( vm.DoGetImportCSV.CanExecute() );
                vm.DoGetImportCSV.Execute();
                Assert.Equal( new[] { "alt@firma.de", "kaputt", "neu@firma.de" }, vm.Adressen.Select( a => a.EMAIL ) );
                Assert.Equal( "1 Adressen eingelesen", vm.StatusBar.InfoText );
                // After one import, the command stays disabled until another file is read.
                Assert.False( vm.DoGetImportCSV.CanExecute() );
            }
        }

        [Fact]
        public void CsvMapping_DefaultNachSpaltennamen_ResetLeertAlles()
        {
            // Default matches columns by name ignoring case. "E-Mail" wins over "E-Mail 2",
            // "Nachname" and "Briefanrede" fill Name and Anrede, and "PLZ" stays unused.
            var m = new csvMapping { FelderNamen = { "PLZ", "VORNAME", "Nachname", "E-Mail", "E-Mail 2", "Firma", "Briefanrede" } };

            m.Default();

            Assert.Equal( new[] { "Briefanrede", "VORNAME", "Nachname", "Firma", "E-Mail" }, new[] { m.Anrede, m.Vorname, m.Name, m.Firma, m.EMail } );
            m.Reset();
            Assert.True( m.Empty );
            Assert.False( m.HasMail );
        }

        [Fact]
        public void CsvImport_LeereDateiNichtImportierbar()
        {
            using ( var u = new MailUmgebung() )
            {
                var dir = u.Konfig( "A" )[0];
                u.Projekt( dir, u.Jahr, "P1" );
                var vm = u.ViewModel( "A" );
                // A file with only blank or whitespace lines yields empty Zeilen and cannot be
                // imported.
                u.Dialoge.Datei = Datei( u, "leer.csv", "", " " );
                vm.DoGetCSVDatei.Execute();
                Assert.False( vm.DoGetImportCSV.CanExecute() );
                Assert.Equal( "", vm.csvImport.Zeilen );
            }
        }

        [Fact]
        public void VCardImport_ErsetztListeDurchKartenMitFamiliennamen()
        {
            using ( var u = new MailUmgebung() )
            {
                var dir = u.Konfig( "A" )[0];
                var pfad = u.Projekt( dir, u.Jahr, "P1", "alt@firma.de" );
                var vm = u.ViewModel( "A" );
                // The first card has a family name and two mail lines; the second has only a
                // display name. Only the first card is kept, with its first mail. The import
                // replaces the existing address and saves the list.
                u.Dialoge.Datei = Datei( u, "k.vcf",
                    "BEGIN:VCARD", "N:Müller;Hans", "ORG:Müller GmbH", "EMAIL;TYPE=INTERNET:hans@mueller.de", "EMAIL:h2@mueller.de", "END:VCARD",
                    "BEGIN:VCARD", "FN:Nur Anzeige", "EMAIL:fn@firma.de", "END:VCARD" );

                vm.DoImportVCard.Execute();

                var a = Assert.Single( vm.Adressen );
                Assert.Equal( new[] { "Müller", "Hans", "Müller GmbH", "hans@mueller.de" }, new[] { a.NAME, a.VORNAME, a.FIRMA, a.EMAIL } );
                Assert.Equal( "hans@mueller.de", Assert.Single( IM_Util.LoadAdressen( pfad ) ).EMAIL );
            }
        }

        [Fact]
        public void ImportProgramm_StartetMitProjektordner_UndLaedtSeineListe()
        {
            using ( var u = new MailUmgebung() )
            {
                var dir = u.Konfig( "A" )[0];
                var pfad = u.Projekt( dir, u.Jahr, "Liste 1", "alt@firma.de" );
                var vm = u.ViewModel( "A" );
                Assert.False( vm.DoImportAdresse.CanExecute() );
                // The program path points to a file that does not exist yet, so the command stays
                // disabled.
                vm.Lokal.ImportProg = Path.Combine( u.Basis, "import.sh" );
                Assert.False( vm.DoImportAdresse.CanExecute() );

                // The script writes its arguments to a file beside itself and a one-address JSON
                // list into the folder named in its first argument, after the "InfoMail=" prefix
                // is stripped.
                File.WriteAllText( vm.Lokal.ImportProg, "#!/bin/sh\necho \"$@\" > \"$0.args\"\n"
                    + "echo '[{\"ID\":\"1\",\"NAME\":\"Import\",\"EMAIL\":\"import@firma.de\"}]' > \"${1#InfoMail=}/Mail_Adressen.json\"\n" );
                // The file must be executable to run as a program.
                Process.Start( "chmod", "+x " + vm.Lokal.ImportProg ).WaitForExit();
                vm.Lokal.Argument = "-liste";

                Assert.True( vm.DoImportAdresse.CanExecute() );
                vm.DoImportAdresse.Execute();

                // The project folder name contains a space, and the script writes its JSON into
                // "$1", so the loaded address proves the path arrived as one argument, ahead of
                // the configured "-liste".
                Assert.Equal( "InfoMail=" + pfad + " -liste", File.ReadAllText( vm.Lokal.ImportProg + ".args" ).Trim() );
                Assert.Equal( "import@firma.de", Assert.Single( vm.Adressen ).EMAIL );
            }
        }
    }
}
