/*
 * Collects shared constants: the file names for the address list in XML and JSON, the project file
 * and three configuration files, plus two three-character status prefixes.
 */
namespace InfoMail.Contract
{
    public class IM_Defines
    {
        #region Globale Definitionen der Dateinamen

        public const  string MX_ADRESSEN = "Mail_Adressen.xml";
        public const  string MX_ADR_JSON = "Mail_Adressen.json";
        public const  string PRJ_DATEI   = "MailInfo.pmx";

        public const string OPTION_DATEI = "MailOptionen.Config";
        public const string CONFIG_DATEI = "MailInfo.Config";
        public const string CSV_DATEI    = "csvImport.Config";

        public const string MX_OK  = "#  ";
        public const string MX_ERR = "!! ";

        #endregion
    }
}
