using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using InfoMail.Contract;

namespace InfoMail.Model
{
    /// <summary>
    /// CSV-Import-Einstellungen eines Projekts (Datei csvImport.Config im Mail-Verzeichnis):
    /// die gespeicherten Spaltenzuordnungen und die zuletzt importierte Datei; AktImportFile,
    /// Count und Zeilen gehören zum laufenden Import und werden nicht gespeichert.
    /// </summary>
    [Serializable]
    [XmlRoot( "csvOptionen" )]
    public class csvOptionen : NotificationBase
    {
        public List<csvMapping> ConfigImports
        {
            get => _configImports;
            set => SetProperty( ref _configImports, value );
        }

        public string LastImportFile
        {
            get => _lastImportFile;
            set => SetProperty( ref _lastImportFile, value );
        }

        [XmlIgnore]
        public string AktImportFile
        {
            get => _aktImportFile;
            set => SetProperty( ref _aktImportFile, value );
        }

        /// <summary>
        /// Anzahl der Datenzeilen der aktuellen Datei.
        /// </summary>
        [XmlIgnore]
        public int Count
        {
            get => _count;
            set => SetProperty( ref _count, value );
        }

        /// <summary>
        /// Vorschau: die ersten Zeilen der aktuellen Datei.
        /// </summary>
        [XmlIgnore]
        public string Zeilen
        {
            get => _zeilen;
            set => SetProperty( ref _zeilen, value );
        }

        /// <summary>
        /// Index der Zuordnung mit dieser Bezeichnung, -1 wenn keine.
        /// </summary>
        public int IndexOf( string bezeichnung )
        {
            return ConfigImports.FindIndex( m => m.Bezeichnung == bezeichnung );
        }

        /// <summary>
        /// Die Zuordnung mit dieser Bezeichnung, null wenn keine.
        /// </summary>
        public csvMapping Find( string bezeichnung )
        {
            return ConfigImports.FirstOrDefault( m => m.Bezeichnung == bezeichnung );
        }

        #region private Definitionen

        private List<csvMapping> _configImports = new List<csvMapping>();
        private string _lastImportFile = "";
        private string _aktImportFile = "";
        private int _count;
        private string _zeilen = "";

        #endregion
    }
}
