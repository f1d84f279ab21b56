/*
 * Holds, for one CSV layout, which column names feed the five address fields. Every setter passes
 * through SetProperty of NotificationBase. Default fills only the fields that are still empty by
 * matching column names from FelderNamen. Reset clears the five fields again. HasMail and Empty
 * then read those same fields.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using InfoMail.Contract;

namespace InfoMail.Model
{
    /// <summary>
    /// Zuordnung der Spalten eines CSV-Layouts (erkannt an der Bezeichnung = Kopfzeile) zu den
    /// Adressfeldern; die Werte sind Spaltennamen, "" = nicht zugeordnet.
    /// </summary>
    [Serializable]
    [XmlRoot( "csvMapping" )]
    public class csvMapping : NotificationBase
    {
        public string Bezeichnung
        {
            get => _bezeichnung;
            set => SetProperty( ref _bezeichnung, value );
        }

        public char Separator
        {
            get => _separator;
            set => SetProperty( ref _separator, value );
        }

        public List<string> FelderNamen
        {
            get => _felderNamen;
            set => SetProperty( ref _felderNamen, value );
        }

        public string Firma
        {
            get => _firma;
            set => SetProperty( ref _firma, value );
        }

        public string Anrede
        {
            get => _anrede;
            set => SetProperty( ref _anrede, value );
        }

        public string Vorname
        {
            get => _vorname;
            set => SetProperty( ref _vorname, value );
        }

        public string Name
        {
            get => _name;
            set => SetProperty( ref _name, value );
        }

        public string EMail
        {
            get => _email;
            set => SetProperty( ref _email, value );
        }

        /// <summary>
        /// Die E-Mail-Spalte ist zugeordnet.
        /// </summary>
        [XmlIgnore]
        public bool HasMail => EMail.Length > 0;

        /// <summary>
        /// Keines der fünf Felder ist zugeordnet.
        /// </summary>
        [XmlIgnore]
        public bool Empty => Firma.Length == 0 && Anrede.Length == 0 && Vorname.Length == 0
                             && Name.Length == 0 && EMail.Length == 0;

        /// <summary>
        /// Ordnet die Spalten nach ihrem Namen zu (ohne Groß-/Kleinschreibung); ein bereits
        /// zugeordnetes Feld behält seine erste Spalte.
        /// </summary>
        public void Default()
        {
            // The loop follows the column order of FelderNamen, so the leftmost matching column
            // wins a field. With columns "Mail1" and "Mail2", EMail becomes "Mail1".
            foreach ( var feld in FelderNamen )
            {
                var klein = feld.ToLowerInvariant();
                // The order of the checks decides ambiguous names. "vorname" is tested before
                // "name", so a column "Vorname" goes to Vorname and not to Name. "name" is tested
                // before "firma", so "Firmenname" lands in Name. Each column fills at most one
                // field.
                if ( klein.Contains( "mail" ) )
                {
                    // A field that already holds a column, set by hand or loaded, is never
                    // overwritten here.
                    if ( EMail.Length == 0 )
                        EMail = feld;
                }
                else if ( klein.Contains( "vorname" ) )
                {
                    if ( Vorname.Length == 0 )
                        Vorname = feld;
                }
                else if ( klein.Contains( "name" ) )
                {
                    if ( Name.Length == 0 )
                        Name = feld;
                }
                else if ( klein.Contains( "firma" ) )
                {
                    if ( Firma.Length == 0 )
                        Firma = feld;
                }
                else if ( klein.Contains( "anrede" ) )
                {
                    if ( Anrede.Length == 0 )
                        Anrede = feld;
                }
            }
        }

        /// <summary>
        /// Hebt alle fünf Zuordnungen auf.
        /// </summary>
        public void Reset()
        {
            // Only the five field assignments are cleared. Bezeichnung, Separator and FelderNamen
            // stay, so the mapping still belongs to its layout and Default can run again.
            Firma = "";
            Anrede = "";
            Vorname = "";
            Name = "";
            EMail = "";
        }

        #region private Definitionen

        private string _bezeichnung = "";
        /// <summary>
        /// Stays (char)0 for a layout read as a plain address list, matching ImportCSV.Separator.
        /// </summary>
        private char _separator;
        private List<string> _felderNamen = new List<string>();
        /// <summary>
        /// The fields start as "" so that HasMail, Empty and Default can read Length directly.
        /// </summary>
        private string _firma = "";
        private string _anrede = "";
        private string _vorname = "";
        private string _name = "";
        private string _email = "";

        #endregion
    }
}
