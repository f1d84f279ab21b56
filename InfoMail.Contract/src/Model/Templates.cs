using System.Collections.Generic;
using System.IO;
using System.Linq;

using InfoMail.Contract;

namespace InfoMail.Model
{
    /// <summary>
    /// The mail templates: each subfolder of BasisPfad is one template, named by its folder.
    /// </summary>
    public class Templates : NotificationBase
    {
        /// <summary>
        /// Setting the folder reads the template names anew.
        /// </summary>
        public string BasisPfad
        {
            get => _basisPfad;
            set
            {
                SetProperty( ref _basisPfad, value );
                Namen = Directory.Exists( value )
                    ? Directory.GetDirectories( value ).Select( Path.GetFileName ).OrderBy( n => n ).ToList()
                    : new List<string>();
            }
        }

        public List<string> Namen
        {
            get => _namen;
            set => SetProperty( ref _namen, value );
        }

        /// <summary>
        /// Templates of a mail directory lie in its folder "Vorlagen".
        /// </summary>
        public void FindTemplate( string MailDir )
        {
            BasisPfad = Path.Combine( MailDir, "Vorlagen" );
        }

        public string GetDir( string Name )
        {
            return Path.Combine( BasisPfad, Name );
        }

        /// <summary>
        /// The first *.htm or *.html file of the template, "" when there is none.
        /// </summary>
        public string GetHtmlFile( string Name )
        {
            var dir = GetDir( Name );
            return Directory.Exists( dir ) ? Projekt.ErsteDatei( dir, "*.htm*" ) : "";
        }

        #region private Definitionen

        private string _basisPfad = "";
        private List<string> _namen = new List<string>();

        #endregion
    }
}
