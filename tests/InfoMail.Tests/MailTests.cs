/*
 * Sends mail to a local SMTP server object and inspects the raw messages it received, after
 * Klartext has decoded them. Through the view model, the tests cover the single and test mail
 * commands, when they are enabled, and the confirm question. Through NetMailer, they cover the
 * bulk run with its demo limit, blacklist and stopped server, an HTML-only mail with a size limit
 * on attachments, and the result report. The ViewModel helper writes options pointing at the
 * server and a project holding the given addresses before it creates the view model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using InfoMail.Contract;
using InfoMail.Model;
using mailViewModel;
using Mailer.Models;
using Xunit;

namespace InfoMail.Tests
{
    /// <summary>
    /// Single and test mail through the view model, bulk run and report through NetMailer.
    /// </summary>
    public class MailTests
    {
        [Fact]
        public void DoSingleMail_SendetProjektmailAnGewaehlteAdresse()
        {
            using ( var server = new SmtpServer() )
            using ( var u = new MailUmgebung() )
            {
                // Passing null adds no option changes beyond the server settings.
                var vm = ViewModel( u, server, null, "anna@kunde.test", "bernd@kunde.test" );
                var anhang = Path.Combine( vm.CurrentProject.ProjektPfad, "Preisliste.pdf" );
                File.WriteAllText( anhang, "%PDF Preisliste" );
                vm.CurrentProject.AddAnhang( anhang );
                vm.CurrentAdress = vm.Adressen[1];

                vm.DoSingleMail.Execute();

                var mail = Klartext( Assert.Single( server.Mails() ) );
                // The mail goes only to the selected second address, uses the project name as
                // subject and HTML greeting, and carries the attachment decoded right after its
                // header block.
                Assert.Contains( "X-RcptTo: bernd@kunde.test\n", mail );
                Assert.Contains( "Subject: " + Projektname + "\n", mail );
                Assert.Contains( "<p>Hallo " + Projektname + "</p>", mail );
                Assert.Contains( "filename=Preisliste.pdf\n\n%PDF Preisliste", mail );
                // A "! " status and a Mailer.Log entry mark the successful send.
                Assert.StartsWith( "! ", vm.Adressen[1].MAIL_STATUS );
                Assert.Contains( "bernd@kunde.test", File.ReadAllText( Path.Combine( vm.CurrentProject.ProjektPfad, "Mailer.Log" ) ) );
            }
        }

        [Fact]
        public void DoSingleMail_NurMitSmtpServerUndNachJa()
        {
            using ( var server = new SmtpServer() )
            using ( var u = new MailUmgebung() )
            {
                var vm = ViewModel( u, server, o => o.SmtpServer = "", "anna@kunde.test" );
                // With no SMTP server neither command can run; setting one enables both without
                // reloading.
                Assert.False( vm.DoSingleMail.CanExecute() || vm.DoTestMail.CanExecute() );

                vm.Lokal.CurrentMail.Optionen.SmtpServer = "127.0.0.1";
                Assert.True( vm.DoSingleMail.CanExecute() && vm.DoTestMail.CanExecute() );

                // Declining the confirm question asks exactly once, sends nothing and leaves the
                // status empty.
                u.Dialoge.Antwort = false;
                vm.DoSingleMail.Execute();

                Assert.Single( u.Dialoge.Fragen );
                Assert.Empty( server.Mails() );
                Assert.Equal( "", vm.Adressen[0].MAIL_STATUS );
            }
        }

        [Fact]
        public void DoTestMail_SendetAnEingegebeneAdresse()
        {
            using ( var server = new SmtpServer() )
            using ( var u = new MailUmgebung() )
            {
                var vm = ViewModel( u, server, null, "anna@kunde.test" );
                // Preset text is the address entered for the test mail.
                u.Dialoge.Text = "pruefer@kunde.test";

                vm.DoTestMail.Execute();

                var mail = Klartext( Assert.Single( server.Mails() ) );
                Assert.Contains( "X-RcptTo: pruefer@kunde.test\n", mail );
            }
        }

        [Fact]
        public void StartMail_DemoSendetZehn_BlacklistUndServerfehler()
        {
            using ( var u = new MailUmgebung() )
            {
                // Twelve addresses, with the third one on the blacklist.
                var mails = Enumerable.Range( 1, 12 ).Select( i => i == 3 ? "x@spam.test" : "k" + i + "@kunde.test" ).ToArray();
                var gemeldet = new List<(bool Ok, int Pos, string Mail)>();
                InfoMailViewModel vm;
                NetMailer mailer;
                List<Adresse> liste;

                using ( var server = new SmtpServer() )
                {
                    vm = ViewModel( u, server, o => o.Blacklist.Add( "*@Spam.Test" ), mails );
                    // Mailen reports each processed address with a success flag, a zero-based
                    // position and the mail.
                    mailer = new NetMailer( vm.Lokal.CurrentMail.Optionen ) { Mailen = ( ok, pos, mail ) => gemeldet.Add( ( ok, pos, mail ) ) };
                    liste = vm.Adressen.ToList();

                    // In demo mode the first 11 addresses are processed. The blacklisted one, at
                    // position 2, is reported as failed, so 10 are sent and "k12" is never
                    // reached.
                    Assert.Equal( 10, mailer.StartMail( vm.CurrentProject, liste ) );

                    var empfaenger = server.Mails().Select( m => Regex.Match( m, @"X-RcptTo: (\S+)" ).Groups[1].Value );
                    // The recipients are compared as sorted sets, because delivery order is not
                    // asserted.
                    Assert.Equal( mails.Take( 11 ).Where( m => m != "x@spam.test" ).OrderBy( m => m ), empfaenger.OrderBy( m => m ) );
                }

                Assert.Equal( mails.Take( 11 ), gemeldet.Select( g => g.Mail ) );
                Assert.Equal( new[] { 2 }, gemeldet.Where( g => !g.Ok ).Select( g => g.Pos ) );
                Assert.Equal( "# Blacklist", liste[2].MAIL_STATUS );

                // server stopped: each address fails, is marked and logged
                Assert.Equal( 0, mailer.StartMail( vm.CurrentProject, liste.Skip( 10 ).ToList() ) );
                var log = File.ReadAllText( Path.Combine( vm.CurrentProject.ProjektPfad, "Error.Log" ) );
                Assert.NotEqual( "", mailer.Error );
                Assert.Contains( mailer.Error, log );
                Assert.All( liste.Skip( 10 ), a =>
                {
                    Assert.StartsWith( "!! ", a.MAIL_STATUS );
                    Assert.Contains( a.EMAIL + "|", log );
                } );
            }
        }

        [Fact]
        public void StartMail_OhneTextdatei_NurHtmlUndAnhaengeBisMaxAnhang()
        {
            using ( var server = new SmtpServer() )
            using ( var u = new MailUmgebung() )
            {
                var pfad = u.Projekt( u.Basis, u.Jahr, "Sommer" );
                // Without Info.txt the mail carries only the HTML body.
                File.Delete( Path.Combine( pfad, "Info.txt" ) );
                var prj = Projekt.Load( Path.Combine( pfad, IM_Defines.PRJ_DATEI ) );
                // With MaxAnhang 2, the smaller file is attached and the larger one is left out.
                foreach ( var (datei, laenge) in new[] { ( "Klein.pdf", 1500 ), ( "Gross.pdf", 3000 ) } ) // 1 KB, 2 KB
                {
                    File.WriteAllText( Path.Combine( pfad, datei ), new string( 'x', laenge ) );
                    prj.AddAnhang( Path.Combine( pfad, datei ) );
                }
                var mailer = new NetMailer( new MailOptionen { SmtpServer = "127.0.0.1", SmtpPort = server.Port, InfoMail = Absender, MaxAnhang = 2 } );

                Assert.Equal( 1, mailer.StartMail( prj, new Adresse { EMAIL = "anna@kunde.test" } ) );

                var mail = Klartext( Assert.Single( server.Mails() ) );
                // The comparison is ordinal, so a byte order mark before the HTML would break the
                // match.
                Assert.Contains( "\n\n<html><body><p>Hallo Sommer</p>", mail, StringComparison.Ordinal ); // no BOM
                Assert.DoesNotContain( "text/plain", mail );
                Assert.Contains( "filename=Klein.pdf", mail );
                Assert.DoesNotContain( "Gross.pdf", mail );
            }
        }

        [Fact]
        public void SendResult_LiefertBerichtAnLogAdresse()
        {
            var opt = new MailOptionen { SmtpServer = "127.0.0.1", InfoMail = Absender };
            var mailer = new NetMailer( opt );

            using ( var server = new SmtpServer() )
            {
                opt.SmtpPort = server.Port;
                // A subject with non-ASCII characters and brackets must arrive unchanged after
                // decoding.
                mailer.SendResult( "log@absender.test", "!!! InfoMail [2025@Grüße] unvollständig", "Von 12 Mails\nwurden 10 erledigt\n" );

                var mail = Klartext( Assert.Single( server.Mails() ) );
                Assert.Contains( "X-RcptTo: log@absender.test\n", mail );
                Assert.Contains( "Subject: !!! InfoMail [2025@Grüße] unvollständig\n", mail );
                Assert.Contains( "\n\nVon 12 Mails\nwurden 10 erledigt\n", mail );
                Assert.Equal( "", mailer.Error );
            }

            // server stopped: only Error is set, nothing thrown
            mailer.SendResult( "log@absender.test", "Bericht", "Text" );
            Assert.NotEqual( "", mailer.Error );
        }

        private const string Absender = "InfoMail <info@absender.test>";
        private const string Projektname = "Frühjahr Grüße";

        /// <summary>
        /// Mail directory "M" with options for the server, last year's project with the addresses.
        /// </summary>
        private static InfoMailViewModel ViewModel( MailUmgebung u, SmtpServer server, Action<MailOptionen> mehr, params string[] mails )
        {
            var dir = u.Konfig( "M" )[0];
            u.Optionen( dir, o =>
            {
                o.SmtpServer = "127.0.0.1";
                o.SmtpPort = server.Port;
                o.InfoMail = Absender;
                mehr?.Invoke( o );
            } );
            u.Projekt( dir, u.Jahr, Projektname, mails );
            return u.ViewModel( "M" );
        }

        /// <summary>
        /// The raw mail, "\n" line ends, base64, encoded words and quoted-printable decoded.
        /// </summary>
        private static string Klartext( string mail )
        {
            // Matches a base64 transfer-encoding header and the following header lines up to the
            // blank line, then replaces the base64 block with its UTF-8 text.
            mail = Regex.Replace( mail.Replace( "\r\n", "\n" ), @"(?im)^(content-transfer-encoding: base64\n(?:.+\n)*\n)([A-Za-z0-9+/=\n]+)",
                                  m => m.Groups[1].Value + Utf8( Convert.FromBase64String( m.Groups[2].Value ) ) + "\n" );
            // Decodes encoded words, B as base64 and Q as quoted-printable, in which an underscore
            // stands for a space.
            mail = Regex.Replace( mail, @"(?i)=\?utf-8\?([BQ])\?(.*?)\?=", m => m.Groups[1].Value.ToUpper() == "B"
                                  ? Utf8( Convert.FromBase64String( m.Groups[2].Value ) ) : Qp( m.Groups[2].Value.Replace( '_', ' ' ) ) );
            // Soft line breaks "=\n" are removed before decoding; CRLF brought in by decoded
            // content is normalised again at the end.
            return Qp( mail.Replace( "=\n", "" ) ).Replace( "\r\n", "\n" );
        }

        /// <summary>
        /// Consecutive =XX runs are decoded together, so a multibyte character survives: "=C3=BC"
        /// splits into "", "C3", "BC", which gives the bytes C3 BC and thus "ü".
        /// </summary>
        private static string Qp( string Text ) => Regex.Replace( Text, "(=[0-9A-F]{2})+",
            m => Utf8( m.Value.Split( '=' ).Skip( 1 ).Select( h => Convert.ToByte( h, 16 ) ).ToArray() ) );

        private static string Utf8( byte[] Bytes ) => Encoding.UTF8.GetString( Bytes );
    }
}
