/*
 * Drives the app's modal WinForms dialogs by scheduling a callback just before each blocking
 * ShowDialog or command call. The callback finds the open dialog, reads or sets its controls by
 * name, then closes it with OK, a dialog result or Close. Each test then checks both what the
 * dialog showed and what the call returned. It covers the text input, slider and yes/no dialogs,
 * plus the program settings dialog with its template list, preview window and option saving.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using InfoMail.Contract;
using InfoMail.Model;
using PrismApp.View.Dialog;
using Xunit;

namespace InfoMail.Tests
{
    /// <summary>
    /// The WinForms dialogs, driven through their controls (runs under xvfb).
    /// </summary>
    public class FormsTests
    {
        /// <summary>
        /// Runs the action on the topmost open form once the dialog shown next is up.
        /// </summary>
        static void Danach( Action<Form> Aktion )
        {
            // A WinForms timer ticks through the message loop that the modal dialog runs, so the
            // callback fires while ShowDialog blocks. Danach must therefore be called before the
            // blocking call, and the 300 ms delay gives the form time to open.
            var t = new Timer { Interval = 300 };
            t.Tick += ( s, e ) =>
            {
                // Stopping before the action runs makes each timer fire once, even when the action
                // opens a nested dialog and blocks inside the tick.
                t.Stop();
                // The last open form is taken to be the newest dialog, which for nested dialogs is
                // the innermost one.
                Aktion( Application.OpenForms.Cast<Form>().Last() );
            };
            t.Start();
        }

        /// <summary>
        /// Find searches child containers such as tab pages. Single throws if the name is missing
        /// or found twice, so a renamed control fails the test instead of being silently skipped.
        /// </summary>
        static T Control<T>( Form f, string Name ) where T : Control => (T) f.Controls.Find( Name, true ).Single();

        [Fact]
        public void GetString_LiefertEingabeOderStandard()
        {
            string frage = null, vorgabe = null;
            Danach( f =>
            {
                frage = Control<Label>( f, "lblText" ).Text;
                vorgabe = Control<TextBox>( f, "txtString" ).Text;
                Control<TextBox>( f, "txtString" ).Text = "neu";
                Control<Button>( f, "cmdOK" ).PerformClick();
            } );
            // OK returns the edited text, and the callback captured the question and the default
            // the dialog showed before editing.
            Assert.Equal( "neu", new GetString().ShowDialog( "Bitte Key", "alt", "Key" ) );
            Assert.Equal( "Bitte Key", frage );
            Assert.Equal( "alt", vorgabe );

            // Closing without OK returns the default "alt" unchanged.
            Danach( f => f.Close() );
            Assert.Equal( "alt", new GetString().ShowDialog( "Bitte Key", "alt" ) );
        }

        [Fact]
        public void GetInt_LiefertSchieberOderStandard()
        {
            Danach( f =>
            {
                Control<TrackBar>( f, "trackBar1" ).Value = 9;
                Control<Button>( f, "cmdOK" ).PerformClick();
            } );
            // The slider value set before OK becomes the result.
            Assert.Equal( 9, new GetInt().ShowDialog( "Anzahl", 7, "Zahl", 10, 0 ) );

            Danach( f => f.Close() );
            // Closing the form without OK gives back the passed default 7.
            Assert.Equal( 7, new GetInt().ShowDialog( "Anzahl", 7, "Zahl", 10, 0 ) );
        }

        [Fact]
        public void AppQuestion_JaIstTrue()
        {
            string titel = null;
            Danach( f =>
            {
                titel = f.Text;
                // Setting DialogResult on a modal form closes it, and Yes maps to true.
                f.DialogResult = DialogResult.Yes;
            } );
            Assert.True( new AppQuestion().ShowMessage( "Löschen?", "Adressen löschen" ) );
            Assert.Equal( "Adressen löschen", titel );

            Danach( f => f.DialogResult = DialogResult.No );
            // The title argument can be left out, and No maps to false.
            Assert.False( new AppQuestion().ShowMessage( "Löschen?" ) );
        }

        [Fact]
        public void Programmeinstellungen_ZeigenVorlagenUndSpeichernOptionen()
        {
            using ( var u = new MailUmgebung() )
            {
                var dirs = u.Konfig( "A" );
                // The dialog must show this stored server, not a default.
                u.Optionen( dirs[0], o => o.SmtpServer = "smtp.alt.de" );
                var vorlage = Path.Combine( dirs[0], "Vorlagen", "Standard" );
                Directory.CreateDirectory( vorlage );
                File.WriteAllText( Path.Combine( vorlage, "Info.html" ), "<p>Hallo</p>" );
                File.WriteAllText( Path.Combine( vorlage, "Info.txt" ), "Hallo" );
                // An empty template folder is still listed, and it sorts before "Standard".
                Directory.CreateDirectory( Path.Combine( dirs[0], "Vorlagen", "Leer" ) );
                var vm = u.ViewModel( "A" );

                string server = null, html = null, text = null, vorschau = null;
                string[] vorlagen = null;
                Danach( f =>
                {
                    server = Control<TextBox>( f, "txtMailServer" ).Text;
                    Control<TabControl>( f, "tabControl1" ).SelectedTab = Control<TabPage>( f, "tabTemplates" );
                    var liste = Control<ListBox>( f, "listTemplate" );
                    vorlagen = liste.Items.Cast<string>().ToArray();
                    liste.SelectedItem = "Standard";
                    html = Control<TextBox>( f, "txtHTML" ).Text;
                    text = Control<TextBox>( f, "txtDatei" ).Text;

                    // Scheduled before the preview click, so this inner timer catches the preview
                    // window; it records the window's type name and closes it to let the click
                    // return.
                    Danach( b =>
                    {
                        vorschau = b.GetType().Name;
                        b.Close();
                    } );
                    Control<Button>( f, "cmdTemplateView" ).PerformClick();

                    Control<TextBox>( f, "txtMailServer" ).Text = "smtp.neu.de";
                    Control<TextBox>( f, "txtFrom" ).Text = "info@firma.de";
                    // The blacklist is entered with a bare domain and a blank line; the saved
                    // options hold "*@spam.de" and drop the blank line.
                    Control<RichTextBox>( f, "rtfBlacklist" ).Lines = new[] { "spam.de", "", "x@y.de" };
                    Control<Button>( f, "cmdOK" ).PerformClick();
                } );

                // Execute blocks until the callback closes the dialog, so the captured values are
                // only read afterwards.
                vm.DoEditProg.Execute();
                Assert.Equal( "smtp.alt.de", server );
                Assert.Equal( new[] { "Leer", "Standard" }, vorlagen );
                Assert.Equal( Path.Combine( vorlage, "Info.html" ), html );
                Assert.Equal( Path.Combine( vorlage, "Info.txt" ), text );
                Assert.Equal( "dlgBrowser", vorschau );

                var opt = NotificationBase.Load<MailOptionen>( Path.Combine( dirs[0], IM_Defines.OPTION_DATEI ) );
                Assert.Equal( "smtp.neu.de", opt.SmtpServer );
                Assert.Equal( new[] { "*@spam.de", "x@y.de" }, opt.Blacklist );
                Assert.Equal( "info@firma.de", opt.InfoMail );

                // without a sender the options are saved too
                Danach( f =>
                {
                    Control<TextBox>( f, "txtMailServer" ).Text = "smtp.leer.de";
                    Control<TextBox>( f, "txtFrom" ).Text = "";
                    // If OK throws with an empty sender, the form is closed so the test cannot
                    // hang, but the assertions still require the new server and the empty sender
                    // to be saved.
                    try
                    {
                        Control<Button>( f, "cmdOK" ).PerformClick();
                    }
                    catch
                    {
                        f.Close();
                    }
                } );
                vm.DoEditProg.Execute();
                opt = NotificationBase.Load<MailOptionen>( Path.Combine( dirs[0], IM_Defines.OPTION_DATEI ) );
                Assert.Equal( "smtp.leer.de", opt.SmtpServer );
                Assert.Equal( "", opt.InfoMail );
            }
        }
    }
}
