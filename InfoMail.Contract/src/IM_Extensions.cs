/*
 * Extension methods on strings and address lists for converting text to numbers and dates, marking
 * addresses through their MAIL_STATUS text, filtering and saving lists, and splitting or
 * normalising "Display <address>" strings. Status markers tie the methods together: CheckAddressen
 * writes "# ..." for invalid addresses and duplicates, HasDublette and DeleteDublette read the "#
 * Dub" marker it leaves, so they only see duplicates after CheckAddressen has run. SetMailStatus
 * and SetSuccess stamp "! " plus a date, and SetMailStatus skips entries whose status starts with
 * "#". SaveAdressen removes the XML file and writes the list as JSON.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

using Newtonsoft.Json;

namespace InfoMail.Contract
{
    public static class IM_Extensions
    {
        /// <summary>
        /// Returns 0 for null, empty, non-numeric or overflowing input, since any exception from
        /// int.Parse is caught; "12" gives 12, "abc" gives 0.
        /// </summary>
        public static int ToInt( this string Input )
        {
            var xRueck = 0;
            if ( Input != null && Input.Length > 0 )
            {
                try
                {
                    xRueck = int.Parse( Input );
                }
                catch
                {
                    xRueck = 0;
                }
            }

            return xRueck;
        }

        /// <summary>
        /// Expects a non-null string; an empty one returns DateTime.MinValue, as does text that
        /// neither culture can parse.
        /// </summary>
        public static DateTime ToDateTime( this string Input )
        {
            var d = DateTime.MinValue;
            if ( Input.Length > 0 )
            {
                try
                {
                    // German format is tried first, so a day-first reading wins for ambiguous
                    // numeric dates; English is only the fallback after a parse failure.
                    var ci = new CultureInfo( "de-DE" );
                    d = DateTime.Parse( Input, ci.DateTimeFormat );
                }
                catch
                {
                    var ci = new CultureInfo( "en" );
                    try
                    {
                        d = DateTime.Parse( Input, ci.DateTimeFormat );
                    }
                    catch
                    {
                        d = DateTime.MinValue;
                    }
                }
            }

            return d;
        }


        /// <summary>
        /// Prüft, ob der Inhalt von Input als Datei existiert
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static bool IsFile( this string Input ) => File.Exists( Input );


        /// <summary>
        /// Prüft, ob der Inhalt von Input als Verzeichnisname existiert.
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static bool IsDir( this string Input ) => Directory.Exists( Input );


        /// <summary>
        /// Setzt die Eigenschaft MAIL_STATUS (! und sendedatum) an dieser Adresse
        /// </summary>
        /// <param name="adr"></param>
        public static void SetSuccess( this Adresse adr )
        {
            // Overwrites any existing status, including "#" markers, with "! " and today's short
            // date in the current culture.
            adr.MAIL_STATUS = "! " + DateTime.Now.ToShortDateString();
        }


        /// <summary>
        /// The date text goes through ToDateTime, so an unparseable string stamps DateTime.MinValue
        /// instead of failing.
        /// </summary>
        public static bool SetMailStatus( this IList<Adresse> Liste, string mail, string datum )
        {
            var xDatum = datum.ToDateTime();
            return SetMailStatus( Liste, mail, xDatum );
        }

        public static bool SetMailStatus( this IList<Adresse> Liste, string mail )
        {
            return SetMailStatus( Liste, mail, DateTime.Now );
        }

        /// <summary>
        /// Compares addresses case-insensitively via ToUpper and updates only the first matching
        /// entry whose status does not start with "#"; returns true if one was stamped, false for
        /// an empty mail or no match. Entries need non-null EMAIL and MAIL_STATUS.
        /// </summary>
        public static bool SetMailStatus( this IList<Adresse> Liste, string mail, DateTime datum )
        {
            if ( mail.Length > 0 )
            {
                for ( var i = 0; i < Liste.Count; i++ )
                    if ( Liste[i].EMAIL.ToUpper() == mail.ToUpper() && !Liste[i].MAIL_STATUS.StartsWith( "#" ) )
                    {
                        Liste[i].MAIL_STATUS = "! " + datum.ToShortDateString();
                        return true;
                    }
            }

            return false;
        }


        /// <summary>
        /// Check die Liste der angegebenen Addressen um evtl.Dubletten und ungültige Mailadressen zu erkennen
        /// </summary>
        /// <param name="Liste"></param>
        /// <returns></returns>
        public static int CheckAddressen( this IEnumerable<Adresse> Liste )
        {
            // Returns how many entries were flagged; entries that pass keep their existing status.
            // MailAddress also accepts "Name <addr>" forms, so duplicates are detected on the bare
            // address.
            var xRueck = 0;

            var adrs = new List<string>();
            foreach ( var ll in Liste )
                try
                {
                    var xAdr = new MailAddress( ll.EMAIL );
                    if ( xAdr.Address.Length > 0 )
                    {
                        // IM_Util.MailTest gives the second check after MailAddress has parsed the
                        // text; entries it rejects are flagged but not added to the seen list.
                        if ( !IM_Util.MailTest( xAdr.Address ) )
                        {
                            ll.MAIL_STATUS = "# Keine gültige MailAdresse";
                            xRueck++;
                        }
                        else
                        {
                            var mAdr = xAdr.Address.ToUpper();
                            if ( adrs.Contains( mAdr ) )
                            {
                                ll.MAIL_STATUS = "# Dublette";
                                xRueck++;
                            }
                            else
                            {
                                adrs.Add( mAdr );
                            }
                        }
                    }
                }
                catch
                {
                    // MailAddress throws for null, empty or malformed text, so every such entry
                    // ends up here and counts as invalid.
                    ll.MAIL_STATUS = "# Keine gültige MailAdresse";
                    xRueck++;
                }

            return xRueck;
        }


        /// <summary>
        /// Prüft, ob die angegebene Mailadresse in der Liste enthalten ist.
        /// </summary>
        /// <param name="Liste"></param>
        /// <param name="EMail"></param>
        /// <returns></returns>
        public static bool HasMail( this IEnumerable<Adresse> Liste, string EMail )
        {
            // The argument is parsed outside the try block, so a malformed EMail makes MailAddress
            // throw out of this method, while malformed list entries are just skipped.
            var xAdr = new MailAddress( EMail );

            foreach ( var ll in Liste )
                try
                {
                    var xLine = new MailAddress( ll.EMAIL );
                    if ( xLine.Address.Length > 0 && xLine.Address.ToUpper() == xAdr.Address.ToUpper() )
                        return true;
                }
                catch
                {
                    // Ein leerer oder ungültiger Eintrag der Liste passt zu keiner Adresse.
                }

            return false;
        }

        /// <summary>
        /// Prüft, ob die angegebene Liste Dubletten in den Mailadressen enthält.
        /// </summary>
        /// <param name="Liste"></param>
        /// <returns></returns>
        public static bool HasDublette( this IEnumerable<Adresse> Liste )
        {
            // Compares no addresses itself; it only looks for the "# Dub" marker, so it returns
            // false for a list CheckAddressen has not processed.
            return ( from ll in Liste
                     where ll.MAIL_STATUS?.Length > 0
                     where ll.MAIL_STATUS.Contains( "# Dub" )
                     select ll ).Any();
        }

        /// <summary>
        /// Löscht die Duplettten aus der angegebenen Addressliste
        /// </summary>
        /// <param name="Liste"></param>
        /// <returns></returns>
        public static IEnumerable<Adresse> DeleteDublette( this IEnumerable<Adresse> Liste )
        {
            // Builds a new list in the original order, keeping entries with no status or a status
            // without "# Dub"; the input sequence and its objects are not changed.
            var xRueck = new List<Adresse>();
            foreach ( var ll in Liste )
                if ( ll.MAIL_STATUS?.Length > 0 )
                {
                    if ( !ll.MAIL_STATUS.Contains( "# Dub" ) )
                    {
                        xRueck.Add( ll );
                    }
                }
                else
                {
                    xRueck.Add( ll );
                }

            return xRueck;
        }


        /// <summary>
        /// Speichert die angegebene Adressliste als XMLFile
        /// </summary>
        /// <param name="Liste"></param>
        /// <param name="DateiName"></param>
        /// <returns></returns>
        public static bool SaveAdressenXML( this IEnumerable<Adresse> Liste, string DateiName )
        {
            // An entry is written only if its ID is not null and its EMAIL is not empty; null
            // fields of those entries are set to "" on the objects themselves, and empty fields
            // are left out as elements. Returns whether the file exists afterwards, and false for
            // an empty file name.
            if ( DateiName.Length > 0 )
            {
                // Any existing file is removed before the writer opens the same name.
                File.Delete( DateiName );
                var xml = new XmlTextWriter( DateiName, Encoding.UTF8 ) { Formatting = System.Xml.Formatting.Indented };

                // Passing true writes standalone="yes" into the XML declaration.
                xml.WriteStartDocument( true );
                xml.WriteComment( "(C) quavator systems" );
                xml.WriteStartElement( "NewDataSet" );

                foreach ( var ll in Liste )
                {
                    if ( ll.ID != null )
                    {
                        if ( ll.ADR_ID   == null ) ll.ADR_ID   = "";
                        if ( ll.ADR_TYP  == null ) ll.ADR_TYP  = "";
                        if ( ll.NAME     == null ) ll.NAME     = "";
                        if ( ll.VORNAME  == null ) ll.VORNAME  = "";
                        if ( ll.ANREDE   == null ) ll.ANREDE   = "";
                        if ( ll.FIRMA    == null ) ll.FIRMA    = "";
                        if ( ll.EMAIL    == null ) ll.EMAIL    = "";
                        if ( ll.MAIL_STATUS == null ) ll.MAIL_STATUS = "";

                        if ( ll.EMAIL.Length != 0 )
                        {
                            xml.WriteStartElement( "Ansprech" );

                            if ( ll.ID.Length > 0 )
                                xml.WriteElementString( "ID", ll.ID );

                            if ( ll.ADR_ID.Length > 0 )
                                xml.WriteElementString( "ADR_ID", ll.ADR_ID );

                            if ( ll.ADR_TYP.Length > 0 )
                                xml.WriteElementString( "ADR_TYP", ll.ADR_TYP );

                            if ( ll.ANREDE.Length > 0 )
                                xml.WriteElementString( "ANREDE", ll.ANREDE );

                            if ( ll.VORNAME.Length > 0 )
                                xml.WriteElementString( "VORNAME", ll.VORNAME );

                            if ( ll.NAME.Length > 0 )
                                xml.WriteElementString( "NAME", ll.NAME );

                            if ( ll.FIRMA.Length > 0 )
                                xml.WriteElementString( "FIRMA", ll.FIRMA );

                            if ( ll.EMAIL.Length > 0 )
                                xml.WriteElementString( "EMAIL", ll.EMAIL );

                            if ( ll.MAIL_STATUS.Length > 0 )
                                xml.WriteElementString( "MAIL_STATUS", ll.MAIL_STATUS );

                            xml.WriteEndElement();
                        }
                    }
                }

                if ( xml != null )
                {
                    // Closes the NewDataSet root and then the writer, which flushes the content
                    // before the existence check below.
                    xml.WriteEndElement();
                    xml.Close();
                    xml = null;
                }

                return File.Exists( DateiName );
            }

            return false;
        }


        /// <summary>
        /// Speichert die angegebene Liste als JSON
        /// </summary>
        /// <param name="Liste"></param>
        /// <param name="DateiName"></param>
        /// <returns></returns>
        public static bool SaveAdressenJSON( this IEnumerable<Adresse> Liste, string DateiName )
        {
            // Serialises the whole sequence as one indented JSON array; unlike the XML writer it
            // skips no entries, and null values are omitted only where Adresse's JsonProperty
            // attributes say so.
            if ( DateiName.Length > 0 )
            {
                File.Delete( DateiName );
                var json = JsonConvert.SerializeObject( Liste, Newtonsoft.Json.Formatting.Indented );
                File.WriteAllText( DateiName, json );
                return File.Exists( DateiName );
            }

            return false;
        }


        /// <summary>
        /// Löscht die XML-Datei und speichert die Liste als JSON
        /// </summary>
        /// <param name="Liste"></param>
        /// <param name="Pfad"></param>
        /// <returns></returns>
        public static bool SaveAdressen( this IEnumerable<Adresse> Liste, string Pfad )
        {
            // The XML file under Pfad is removed through IM_Util.FDel, so only the JSON file is
            // written for this list.
            IM_Util.FDel( Path.Combine( Pfad, IM_Defines.MX_ADRESSEN ) );
            var xFile = Path.Combine( Pfad, IM_Defines.MX_ADR_JSON );
            return SaveAdressenJSON( Liste, xFile );
        }


        /// <summary>
        /// Konvertiert den angegebenen STring in die Ascii darstellung (Punycode)
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static string ToPunyCode( this string Input )
        {
            if ( Input?.Length > 0 )
            {
                var xRueck = Input;
                var ascii = xRueck.Split( '@' );
                if ( ascii != null )
                {
                    var idn = new IdnMapping();
                    if ( ascii.Length == 2 )
                        xRueck = idn.GetAscii( ascii[0] ) + "@" + idn.GetAscii( ascii[1] );
                    else if ( ascii.Length == 1 )
                        xRueck = idn.GetAscii( ascii[0] );

                    return xRueck;
                }
            }


            return string.Empty;
        }


        /// <summary>
        /// Prüft den angegebenen String auf syntaktische Richtigkeit einer e-Mail Adresse
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static bool IsMail( this string Input )
        {
            var xRueck = false;
            if ( Input?.Length > 0 )
                try
                {
                    var emailRegex = new Regex( @"^(([A-Za-z0-9]+_+)|([A-Za-z0-9]+\-+)|([A-Za-z0-9]+\.+)|([A-Za-z0-9]+\++))*[A-Za-z0-9]+@((\w+\-+)|(\w+\.))*\w{1,63}\.[a-zA-Z]{2,6}$" );
                    xRueck = emailRegex.IsMatch( Input );
                }
                catch
                {
                    xRueck = false;
                }

            return xRueck;
        }


        /// <summary>
        /// Bereitet die merkwürdigen eMail Adressen in ihr täglich Brot auf. :-
        /// </summary>
        /// <param name="Adresse"></param>
        /// <returns></returns>
        private static string[] _Split( string Adresse )
        {
            var xRueck = new[] { "", "" };

            var xStr = Adresse.Replace( ">", "" );
            if ( xStr.IndexOf( '<' ) < 0 )
                xRueck[1] = xStr;
            else
                xRueck    = xStr.Split( '<' );

            return xRueck;
        }


        /// <summary>
        /// Liefert das Mailadresse aus dem Input.
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static string GetMailAdresse( this string Input )
        {
            if ( Input?.Length > 0 )
                return _Split( Input )[1];

            return string.Empty;
        }


        /// <summary>
        /// Liefert den mailanzeigenament aus dem Input
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static string GetMailDisplay( this string Input )
        {
            // Returns element 0 of _Split, which is empty when the input has no '<'.
            if ( Input?.Length > 0 )
                return _Split( Input )[0];

            return string.Empty;
        }


        /// <summary>
        /// Liefert aus der angegebenen Maildisplay + MailAdresse die eMailAdresse im ASCCII Format
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static string Mail2Ascii( this string Input )
        {
            // The bare address is trimmed, upper-cased and punycoded, and each resulting character
            // is appended as its hex code without padding or separators; "1@2" gives "314032".
            if ( Input?.Length > 0 )
            {
                var umlaute = ToPunyCode( Input.GetMailAdresse().Trim().ToUpper() );
                var ascii   = new StringBuilder();
                foreach ( var s in umlaute ) ascii.Append( Convert.ToString( s, 16 ) );

                return ascii.ToString();
            }

            return string.Empty;
        }


        /// <summary>
        /// Liefert die erste Mailadresse aus einer Liste von Mailadressen
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public static string GetFirstMailAdress( this string Input )
        {
            if ( Input?.Length > 0 )
            {
                var l   = Input.Replace( ",", ";" ) + "; ";
                var lst = l.Split( ';' );
                if ( lst.Any() )
                    return lst[0].GetMailAdresse();
            }

            return string.Empty;
        }

        /// <summary>
        /// Kombiniert zwei Mail-zeilen zu gültig bzw ungültigen MAil-Adressen (in xls-Dateien habe ich verschiedene Formate ...
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="zwei"></param>
        /// <returns></returns>
        public static string CombineMail( this string Input, string zwei = "" )
        {
            var xAdr  = "";
            var xName = "";
            if ( Input?.Length > 0 )
            {
                xAdr  = Input;
                xName = zwei;
            }
            else
            {
                xAdr  = zwei;
                xName = "";
            }

            if ( xName.Contains( "@" ) )
                if ( !xAdr.Contains( "@" ) )
                {
                    var x = xAdr;
                    xAdr = xName;
                    xName = x;
                }

            if ( xName.Length > 0 && xAdr.Length > 0 )
                xAdr = xName + "<" + xAdr + ">";

            return xAdr;
        }
    }
}
