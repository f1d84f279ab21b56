using System.Xml.Serialization;

using InfoMail.Contract;

namespace InfoMail.Model
{
    /// <summary>
    /// One mail directory of the local configuration, chosen by its key.
    /// </summary>
    public class InfoMailDirItem : NotificationBase
    {
        public string Key
        {
            get => _key;
            set => SetProperty( ref _key, value );
        }

        public string Dir
        {
            get => _dir;
            set => SetProperty( ref _dir, value );
        }

        /// <summary>
        /// The MailOptionen of Dir; loaded by InfoMailConfig.SetCurrentMail, not stored.
        /// </summary>
        [XmlIgnore]
        public MailOptionen Optionen { get; set; } = new MailOptionen();

        #region private Definitionen

        private string _key = "";
        private string _dir;

        #endregion
    }
}
