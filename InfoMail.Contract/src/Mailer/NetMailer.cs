using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;

using InfoMail.Contract;
using InfoMail.Model;



namespace Mailer.Models
{
    /// <summary>
    /// Versendet die HTML-Mail eines Projekts über SMTP (System.Net.Mail) an eine oder mehrere
    /// Adressen.
    /// </summary>
    public class NetMailer
    {
        public NetMailer( MailOptionen optionen )
        {
            _optionen = optionen;
        }

        /// <summary>
        /// Wird bei einem Listenlauf nach jeder Adresse aufgerufen: (erfolgreich, Position in der
        /// Liste, e-Mail).
        /// </summary>
        public Action<bool, int, string> Mailen { get; set; }

        /// <summary>
        /// Letzter Fehlertext, "" wenn keiner; wird zu Beginn jedes StartMail zurückgesetzt.
        /// </summary>
        public string Error { get; private set; } = "";


        /// <summary>
        /// Sendet die Mail des Projekts an eine Adresse.
        /// </summary>
        /// <param name="prj"></param>
        /// <param name="adr"></param>
        /// <returns>1 wenn gesendet, sonst 0</returns>
        public int StartMail( Projekt prj, Adresse adr )
        {
            Error = "";

            if ( IsBlacklist( adr ) )
            {
                adr.MAIL_STATUS = BLACKLIST;
                return 0;
            }

            return Senden( prj, adr ) ? 1 : 0;
        }


        /// <summary>
        /// Sendet die Mail des Projekts der Reihe nach an alle Adressen der Liste. Im Demo-Modus
        /// endet der Lauf nach DEMO_MAX gesendeten Mails.
        /// </summary>
        /// <param name="prj"></param>
        /// <param name="liste"></param>
        /// <returns>Anzahl der gesendeten Mails</returns>
        public int StartMail( Projekt prj, List<Adresse> liste )
        {
            Error = "";
            var anzahl = 0;

            for ( var i = 0; i < liste.Count; i++ )
            {
                if ( _optionen.Demo && anzahl >= DEMO_MAX )
                    break;

                var adr = liste[i];
                var ok  = false;

                if ( IsBlacklist( adr ) )
                {
                    adr.MAIL_STATUS = BLACKLIST;
                }
                else
                {
                    ok = Senden( prj, adr );
                    if ( ok )
                        anzahl++;
                }

                Mailen?.Invoke( ok, i, adr.EMAIL );
            }

            return anzahl;
        }


        /// <summary>
        /// Sendet eine Textmail vom InfoMail-Absender an die angegebene Adresse; ein Fehler setzt
        /// nur Error.
        /// </summary>
        /// <param name="to"></param>
        /// <param name="subject"></param>
        /// <param name="text"></param>
        public void SendResult( string to, string subject, string text )
        {
            try
            {
                using ( var msg = new MailMessage() )
                {
                    msg.From            = new MailAddress( _optionen.InfoMail );
                    msg.To.Add( new MailAddress( to ) );
                    msg.Subject         = subject;
                    msg.SubjectEncoding = Encoding.UTF8;
                    msg.Body            = text;
                    msg.BodyEncoding    = _encoding;
                    msg.IsBodyHtml      = false;

                    Versenden( msg );
                }
            }
            catch ( Exception e )
            {
                Error = Meldung( e );
            }
        }


        /// <summary>
        /// Baut die Mail für eine Adresse, versendet sie und setzt Status und Log.
        /// </summary>
        private bool Senden( Projekt prj, Adresse adr )
        {
            try
            {
                using ( var msg = new MailMessage() )
                {
                    msg.From = new MailAddress( _optionen.InfoMail );

                    var name = adr.XNach();
                    msg.To.Add( name.Length > 0 ? new MailAddress( adr.EMAIL, name ) : new MailAddress( adr.EMAIL ) );

                    msg.Subject         = prj.Name;
                    msg.SubjectEncoding = Encoding.UTF8;
                    msg.HeadersEncoding = Encoding.UTF8;

                    var html = File.ReadAllText( prj.DateiHTML );
                    msg.BodyEncoding = _encoding;

                    if ( File.Exists( prj.DateiTXT ) )
                    {
                        // multipart/alternative: Text als Body zuerst, HTML als AlternateView
                        // zuletzt (der letzte Teil ist der bevorzugte). Nur AlternateViews ohne
                        // Body verliert Mono zusammen mit Anhängen.
                        msg.Body       = File.ReadAllText( prj.DateiTXT );
                        msg.IsBodyHtml = false;
                        msg.AlternateViews.Add( AlternateView.CreateAlternateViewFromString( html, _encoding, "text/html" ) );
                    }
                    else
                    {
                        msg.Body       = html;
                        msg.IsBodyHtml = true;
                    }

                    long summe = 0;
                    foreach ( var datei in prj.Dateien )
                    {
                        if ( !File.Exists( datei ) )
                            continue;

                        var groesse = IM_Util.FileSize( datei );
                        if ( _optionen.MaxAnhang > 0 && summe + groesse > _optionen.MaxAnhang )
                            break;

                        msg.Attachments.Add( new Attachment( datei ) );
                        summe += groesse;
                    }

                    Versenden( msg );
                }

                adr.SetSuccess();
                IM_Util.MailerLog( prj.ProjektPfad, adr.XNach(), adr.EMAIL );
                return true;
            }
            catch ( Exception e )
            {
                var text = Meldung( e );
                adr.MAIL_STATUS = IM_Defines.MX_ERR + text;
                IM_Util.ErrorLog( prj.ProjektPfad, adr.XNach(), adr.EMAIL, text );
                Error = text;
                return false;
            }
        }


        /// <summary>
        /// Versendet die Nachricht über den SMTP-Server der Optionen.
        /// </summary>
        private void Versenden( MailMessage msg )
        {
            using ( var client = new SmtpClient( _optionen.SmtpServer, _optionen.SmtpPort ) )
            {
                client.EnableSsl = _optionen.SmtpEnableSSL;

                if ( _optionen.SmtpUser?.Length > 0 )
                    client.Credentials = new NetworkCredential( _optionen.SmtpUser, _optionen.SmtpPwd );

                if ( _optionen.SendAsync )
                    // Auf einem Thread ohne SynchronizationContext starten: SendMailAsync meldet
                    // das Ende über den Kontext des Aufrufers, auf dem UI-Thread würde das Warten
                    // sonst blockieren.
                    Task.Run( () => client.SendMailAsync( msg ) ).GetAwaiter().GetResult();
                else
                    client.Send( msg );
            }
        }


        /// <summary>
        /// Liefert den Text der innersten Exception.
        /// </summary>
        private static string Meldung( Exception e )
        {
            while ( e.InnerException != null )
                e = e.InnerException;

            return e.Message;
        }


        /// <summary>
        /// Adresse steht in der Blacklist, entweder vollständig oder als "*@domain".
        /// </summary>
        private bool IsBlacklist( Adresse adr )
        {
            foreach ( var eintrag in _optionen.Blacklist )
            {
                if ( string.Equals( eintrag, adr.EMAIL, StringComparison.OrdinalIgnoreCase ) )
                    return true;

                if ( eintrag.StartsWith( "*@" ) && string.Equals( eintrag.Substring( 2 ), adr.Host(), StringComparison.OrdinalIgnoreCase ) )
                    return true;
            }

            return false;
        }

        #region private Definitionen

        private const int    DEMO_MAX  = 10;
        private const string BLACKLIST = "# Blacklist";

        /// <summary>
        /// UTF-8 ohne BOM: Mono schreibt sonst bei Anhängen ein BOM vor den HTML-Body.
        /// </summary>
        private static readonly Encoding _encoding = new UTF8Encoding( false );

        private readonly MailOptionen _optionen;

        #endregion
    }
}
