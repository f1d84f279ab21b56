using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using InfoMail.Contract;

namespace InfoMail.Model
{
    /// <summary>
    /// A mail project, stored as &lt;mail dir&gt;\&lt;year&gt;\&lt;name&gt;\MailInfo.pmx. Folder, name,
    /// year and the HTML/TXT files come from where it lies; the file holds the attachments.
    /// </summary>
    [XmlRoot( "Projekt" )]
    public class Projekt : NotificationBase
    {
        public Projekt()
        {
            Dateien.CollectionChanged += ( s, e ) =>
            {
                IsModified = true;
                FireEvent( nameof( Dateien ) );
            };
        }

        [XmlIgnore]
        public string ProjektPfad { get; set; } = "";

        [XmlIgnore]
        public string Name { get; set; } = "";

        [XmlIgnore]
        public int Jahr { get; set; }

        /// <summary>
        /// Full path of the project's HTML file, "" when there is none.
        /// </summary>
        [XmlIgnore]
        public string DateiHTML { get; set; } = "";

        [XmlIgnore]
        public string DateiTXT { get; set; } = "";

        /// <summary>
        /// The attachments, as full paths.
        /// </summary>
        public ObservableCollection<string> Dateien { get; } = new ObservableCollection<string>();


        /// <summary>
        /// Reads the project file; an empty project of that folder when it is missing or unreadable.
        /// </summary>
        public static Projekt Load( string Datei )
        {
            var prj = Load<Projekt>( Datei );
            prj.ProjektPfad = Path.GetDirectoryName( Datei );
            prj.Name = Path.GetFileName( prj.ProjektPfad );
            prj.Jahr = Path.GetFileName( Path.GetDirectoryName( prj.ProjektPfad ) ).ToInt();
            prj.DateiHTML = ErsteDatei( prj.ProjektPfad, "*.htm*" );
            prj.DateiTXT = ErsteDatei( prj.ProjektPfad, "*.txt" );
            prj.ResetModified();

            return prj;
        }

        /// <summary>
        /// Save() writes to the MailInfo.pmx of the project folder; without a folder nothing.
        /// </summary>
        protected override string KonfigDatei()
        {
            return ProjektPfad.Length > 0 ? Path.Combine( ProjektPfad, IM_Defines.PRJ_DATEI ) : "";
        }

        /// <summary>
        /// False when the file is missing or already listed.
        /// </summary>
        public bool AddAnhang( string Datei )
        {
            if ( !File.Exists( Datei ) || Dateien.Contains( Datei ) )
                return false;

            Dateien.Add( Datei );
            return true;
        }

        /// <summary>
        /// Removes the entries of that path or file name and returns how many.
        /// </summary>
        public int RemoveAnhang( string Name )
        {
            var weg = Dateien.Where( d => d == Name || Path.GetFileName( d ) == Name ).ToList();
            foreach ( var d in weg )
                Dateien.Remove( d );

            return weg.Count;
        }

        /// <summary>
        /// Copies the attachments that lie outside the project folder into it and lists the copies
        /// instead.
        /// </summary>
        public int UploadAnhang()
        {
            var anz = 0;
            foreach ( var datei in Dateien.ToList() )
            {
                var ziel = Path.Combine( ProjektPfad, Path.GetFileName( datei ) );
                if ( Path.GetDirectoryName( datei ) != ProjektPfad && IM_Util.FileKopieren( datei, ziel ) )
                {
                    Dateien[Dateien.IndexOf( datei )] = ziel;
                    anz++;
                }
            }

            return anz;
        }

        /// <summary>
        /// Drops the entries whose file is gone.
        /// </summary>
        public int ReorgAnhang()
        {
            var weg = Dateien.Where( d => !File.Exists( d ) ).ToList();
            foreach ( var d in weg )
                Dateien.Remove( d );

            return weg.Count;
        }

        /// <summary>
        /// The alphabetically first file of the folder matching the pattern, "" when none.
        /// </summary>
        internal static string ErsteDatei( string Pfad, string Muster )
        {
            return Directory.GetFiles( Pfad, Muster ).OrderBy( f => f ).FirstOrDefault() ?? "";
        }
    }
}
