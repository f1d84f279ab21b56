using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using InfoMail.Contract;

namespace InfoMail.Model
{
    /// <summary>
    /// Options of one mail directory, stored as &lt;Root&gt;\MailOptionen.Config: SMTP server,
    /// sender, limits, the last project, the licence data and the blacklist.
    /// </summary>
    [XmlRoot( "MailOptionen" )]
    public class MailOptionen : NotificationBase
    {
        /// <summary>
        /// The mail directory the options belong to; not stored in the file.
        /// </summary>
        [XmlIgnore]
        public string Root { get; set; } = "";

        public string SmtpServer
        {
            get => _smtpServer;
            set => SetProperty( ref _smtpServer, value );
        }

        public int SmtpPort
        {
            get => _smtpPort;
            set => SetProperty( ref _smtpPort, value );
        }

        public string SmtpUser
        {
            get => _smtpUser;
            set => SetProperty( ref _smtpUser, value );
        }

        public string SmtpPwd
        {
            get => _smtpPwd;
            set => SetProperty( ref _smtpPwd, value );
        }

        public bool SmtpEnableSSL
        {
            get => _smtpEnableSSL;
            set => SetProperty( ref _smtpEnableSSL, value );
        }

        public bool SendAsync
        {
            get => _sendAsync;
            set => SetProperty( ref _sendAsync, value );
        }

        /// <summary>
        /// Absender, e.g. "Name &lt;adresse@domain&gt;".
        /// </summary>
        public string InfoMail
        {
            get => _infoMail;
            set => SetProperty( ref _infoMail, value );
        }

        public string LogMailAdresse
        {
            get => _logMailAdresse;
            set => SetProperty( ref _logMailAdresse, value );
        }

        /// <summary>
        /// Most addresses in one bulk run; 0 = no limit.
        /// </summary>
        public int MaxMail
        {
            get => _maxMail;
            set => SetProperty( ref _maxMail, value );
        }

        /// <summary>
        /// Limit of the attachments in KB; 0 = no limit.
        /// </summary>
        public int MaxAnhang
        {
            get => _maxAnhang;
            set => SetProperty( ref _maxAnhang, value );
        }

        public int LastJahr
        {
            get => _lastJahr;
            set => SetProperty( ref _lastJahr, value );
        }

        public string LastProjekt
        {
            get => _lastProjekt;
            set => SetProperty( ref _lastProjekt, value );
        }

        public string TemplatePfad
        {
            get => _templatePfad;
            set => SetProperty( ref _templatePfad, value );
        }

        public string LizName
        {
            get => _lizName;
            set => SetProperty( ref _lizName, value );
        }

        public string LizMail
        {
            get => _lizMail;
            set => SetProperty( ref _lizMail, value );
        }

        public string LizNummer
        {
            get => _lizNummer;
            set => SetProperty( ref _lizNummer, value );
        }

        public bool OnlineHilfe
        {
            get => _onlineHilfe;
            set => SetProperty( ref _onlineHilfe, value );
        }

        /// <summary>
        /// Addresses that get no mail: a full address or "*@domain".
        /// </summary>
        public List<string> Blacklist
        {
            get => _blacklist;
            set => SetProperty( ref _blacklist, value );
        }

        /// <summary>
        /// Set from the licence check; true until a valid licence is found.
        /// </summary>
        [XmlIgnore]
        public bool Demo { get; set; } = true;


        /// <summary>
        /// Adds the lines to the blacklist, a line without "@" as "*@" + line, and returns how many
        /// new entries it added; empty lines and known entries are skipped.
        /// </summary>
        public int AddAdress2BlackList( string[] Zeilen )
        {
            var anz = 0;
            foreach ( var zeile in Zeilen )
            {
                var eintrag = zeile.Trim();
                if ( eintrag.Length == 0 )
                    continue;

                if ( !eintrag.Contains( "@" ) )
                    eintrag = "*@" + eintrag;

                if ( !Blacklist.Contains( eintrag ) )
                {
                    Blacklist.Add( eintrag );
                    anz++;
                }
            }

            if ( anz > 0 )
                IsModified = true;

            return anz;
        }

        /// <summary>
        /// Save("") writes to the MailOptionen.Config of Root.
        /// </summary>
        protected override string KonfigDatei()
        {
            return Path.Combine( Root ?? "", IM_Defines.OPTION_DATEI );
        }

        /// <summary>
        /// Creates the new mail directory and, when it has no options yet, copies those of the
        /// current directory into it.
        /// </summary>
        public static void NewMailRoot( string newDir, string currentDir )
        {
            IM_Util.MakePath( newDir );

            var ziel = Path.Combine( newDir, IM_Defines.OPTION_DATEI );
            if ( currentDir != null && !File.Exists( ziel ) )
            {
                var quelle = Path.Combine( currentDir, IM_Defines.OPTION_DATEI );
                if ( File.Exists( quelle ) )
                    File.Copy( quelle, ziel );
            }
        }

        #region private Definitionen

        private string _smtpServer = "";
        private int _smtpPort = 25;
        private string _smtpUser = "";
        private string _smtpPwd = "";
        private bool _smtpEnableSSL;
        private bool _sendAsync;
        private string _infoMail = "";
        private string _logMailAdresse = "";
        private int _maxMail;
        private int _maxAnhang;
        private int _lastJahr;
        private string _lastProjekt = "";
        private string _templatePfad = "";
        private string _lizName = "";
        private string _lizMail = "";
        private string _lizNummer = "";
        private bool _onlineHilfe;
        private List<string> _blacklist = new List<string>();

        #endregion
    }
}
