using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace InfoMail.Model.CSV
{
    /// <summary>
    /// Liest eine CSV-Datei mit Kopfzeile oder eine einfache Liste von E-Mail-Adressen
    /// (eine Adresse je Zeile) in eine DataTable.
    /// </summary>
    public class ImportCSV
    {
        /// <summary>
        /// Liest die Datei ein; false, wenn sie nicht lesbar ist oder keine nicht-leere Zeile hat.
        /// Der vorherige Zustand wird immer verworfen.
        /// </summary>
        public bool Open( string file )
        {
            Separator = default( char );
            Felder = new List<string>();
            Bezeichnung = "";
            Data = null;
            _zeilen = new string[0];

            try
            {
                _zeilen = File.ReadAllLines( file, Encoding.UTF8 );
            }
            catch
            {
                return false;
            }

            var nichtLeer = _zeilen.Where( z => z.Trim().Length > 0 ).ToList();
            if ( nichtLeer.Count == 0 )
                return false;

            var ersteZeile = nichtLeer[0];
            foreach ( var c in Trenner )
            {
                if ( ersteZeile.IndexOf( c ) >= 0 )
                {
                    Separator = c;
                    break;
                }
            }

            Data = new DataTable();

            if ( Separator != default( char ) )
            {
                // Kopfzeile: Spaltennamen, die Zeile selbst kennzeichnet das Layout.
                Bezeichnung = ersteZeile;
                foreach ( var feld in ersteZeile.Split( Separator ) )
                {
                    var name = OhneQuotes( feld );
                    Felder.Add( name );
                    Data.Columns.Add( name, typeof( string ) );
                }

                foreach ( var zeile in nichtLeer.Skip( 1 ) )
                {
                    var werte = zeile.Split( Separator );
                    var row = Data.NewRow();
                    for ( int i = 0; i < Data.Columns.Count; i++ )
                        row[i] = i < werte.Length ? OhneQuotes( werte[i] ) : "";

                    Data.Rows.Add( row );
                }
            }
            else
            {
                // Einfache Liste: eine Spalte, eine Zeile je Adresse.
                Data.Columns.Add( "EMail", typeof( string ) );
                foreach ( var zeile in nichtLeer )
                    Data.Rows.Add( zeile.Trim() );
            }

            return true;
        }

        /// <summary>
        /// Anzahl der Datenzeilen.
        /// </summary>
        public int Count => Data?.Rows.Count ?? 0;

        /// <summary>
        /// Die ersten Zeilen der Datei für die Vorschau.
        /// </summary>
        public string GetTopRows()
        {
            return string.Join( Environment.NewLine, _zeilen.Take( 10 ) );
        }

        /// <summary>
        /// Trennzeichen der Datei; (char)0 bei einer einfachen Liste.
        /// </summary>
        public char Separator { get; private set; }

        public List<string> Felder { get; private set; } = new List<string>();

        /// <summary>
        /// Die Kopfzeile; kennzeichnet das Layout für gespeicherte Zuordnungen.
        /// </summary>
        public string Bezeichnung { get; private set; } = "";

        public DataTable Data { get; private set; }

        private static string OhneQuotes( string wert )
        {
            var erg = wert.Trim();
            if ( erg.Length >= 2 && erg.StartsWith( "\"" ) && erg.EndsWith( "\"" ) )
                erg = erg.Substring( 1, erg.Length - 2 );

            return erg;
        }

        #region private Definitionen

        private static readonly char[] Trenner = { ';', ',', '|', '\t' };
        private string[] _zeilen = new string[0];

        #endregion
    }
}
