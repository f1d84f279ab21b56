/*
 * Encodes and checks 16-digit license numbers built from a program number, year and version digits
 * and a code derived from an e-mail address and eight on/off options. All methods share the static
 * Optionen array: MakeLizenzNr fills it from option names, serialises it with GetOptionenString
 * and hands the bit string to InnerLizenz or InnerLizenzEx. TestLizenzNr and CountLizenzNr go the
 * other way: they regenerate the inner code for all 256 option combinations, and on a match write
 * that combination back into Optionen. Results are read afterwards through GetOptionenNamen,
 * FrmOptionen or the Demo property, so calls must not interleave.
 */
using System;
using System.Collections.Generic;

namespace dorvoLin
{
    public class bellaDor
    {
        /// <summary>
        /// Entries take the form "number=name".
        /// </summary>
        public static string[] PROGS ={ "10=Auftragsabwicklung", "15=Adressverwaltung", "60=InfoMail", "55=Formprint" };

        #region Lizenz- und Optionsfähigkeiten
        public const int K_DEMO = 0;
        public const int K_REP = 1;
        public const int K_CRM = 2;
        public const int K_NKA = 3;
        public const int K_DTV = 4;
        public const int K_LAGER = 5;
        public const int K_SFT = 6;
        public const int K_ZAHL = 7;
        /// <summary>
        /// Names are indexed by the K_ constants, so OptNamen[K_LAGER] is "LAG".
        /// </summary>
        public static readonly string[] OptNamen = { "DEMO", "REP", "CRM", "NKA", "DTV", "LAG", "SFT", "ZAHL" };
        /// <summary>
        /// Shared option state for the whole class, indexed by the K_ constants; it starts with
        /// only DEMO set, and nearly every method below reads or overwrites it.
        /// </summary>
        public static bool[] Optionen = { true, false, false, false, false, false, false, false };

        /// <summary>
        /// Reads OPT as an 8-digit binary number, most significant digit first: position i weighs
        /// 2^(7-i), so "00000101" gives 5 and "10000000" gives 128. Any character other than '1'
        /// counts as 0, and characters past the eighth match no case and are ignored.
        /// </summary>
        public static int GetOptionenNr(string OPT)
        {
            int result = 0;
            for (int i = 0; i < OPT.Length; i++)
            {
                switch (i)
                {
                    case K_DEMO:
                        result += (OPT[i] == '1' ? 128 : 0);
                        break;
                    case K_ZAHL:
                        result += (OPT[i] == '1' ? 1 : 0);
                        break;
                    case K_SFT:
                        result += (OPT[i] == '1' ? 2 : 0);
                        break;
                    case K_LAGER:
                        result += (OPT[i] == '1' ? 4 : 0);
                        break;
                    case K_DTV:
                        result += (OPT[i] == '1' ? 8 : 0);
                        break;
                    case K_NKA:
                        result += (OPT[i] == '1' ? 16 : 0);
                        break;
                    case K_CRM:
                        result += (OPT[i] == '1' ? 32 : 0);
                        break;
                    case K_REP:
                        result += (OPT[i] == '1' ? 64 : 0);
                        break;

                }
            }
            return result;
        }
        /// <summary>
        /// Writes the options in reverse index order, ZAHL first and DEMO last, so character 7-j
        /// holds option j and DEMO lands on the lowest bit when GetOptionenNr reads the string;
        /// DEMO plus CRM gives "00000101".
        /// </summary>
        public static string GetOptionenString()
        {
            string lowPara =
                (Optionen[K_ZAHL] ? "1" : "0") +
                (Optionen[K_SFT] ? "1" : "0") +
                (Optionen[K_LAGER] ? "1" : "0") +
                (Optionen[K_DTV] ? "1" : "0") +
                (Optionen[K_NKA] ? "1" : "0") +
                (Optionen[K_CRM] ? "1" : "0") +
                (Optionen[K_REP] ? "1" : "0") +
                (Optionen[K_DEMO] ? "1" : "0");
            // The concatenation above always yields exactly eight characters, so this cut leaves
            // the text unchanged.
            lowPara = lowPara.Substring(0, 8);  // sicherheitshalber
            return lowPara;
        }

        /// <summary>
        /// Returns 0 both for an empty string and for text Int32.Parse rejects, so callers cannot
        /// tell "0" from invalid input.
        /// </summary>
        static int Str2Int(string Input)
        {
            int retNum = 0;
            if (Input.Length > 0)
            {
                try
                {
                    retNum = Int32.Parse(Input);
                }
                catch
                {
                    retNum = 0;
                }
            }
            return retNum;
        }
        public static bool Demo
        {
            get { return Optionen[K_DEMO]; }
            set { Optionen[K_DEMO] = value; }
        }

        /// <summary>
        /// An empty string resets to the demo state, with DEMO alone set. Otherwise character i
        /// sets Optionen[i] directly, DEMO first, which is the reverse of GetOptionenString; "101"
        /// sets DEMO and CRM.
        /// </summary>
        public static void SetOptionen(string OptionenString = "")
        {
            int i;
            if (OptionenString.Length == 0)
            {
                for (i = 0; i < Optionen.Length; i++)
                {
                    Optionen[i] = false;
                }
                Optionen[K_DEMO] = true;
                return;
            }
            // Nine zeros of padding let strings shorter than eight characters be read without
            // going out of range, so missing positions count as off.
            string myInput = OptionenString + "000000000";
            for (i = 0; i < Optionen.Length; i++)
            {
                Optionen[i] = (myInput[i] == '1' ? 1 : 0) != 0;
            }

        }

        /// <summary>
        /// Doubles once per option, so with eight options this returns 256, the number of
        /// combinations the search loops try.
        /// </summary>
        public static int AnzVarianten()
        {
            int result = 1;
            for (int j = 0; j < Optionen.Length; j++)
            {
                result *= 2;
            }
            return result;
        }

        /// <summary>
        /// Gives "DEMO " or "Voll " followed by " [NAME]" for each further option set, e.g. "Voll
        /// [CRM] [LAG]"; TrimEnd removes the trailing space when no option beyond DEMO is set.
        /// </summary>
        public static string GetOptionenNamen()
        {
            string Text = "";
            Text = Optionen[K_DEMO] ? "DEMO " : "Voll ";
            for (int i = 1; i < 8; i++)
            {
                Text += Optionen[i] ? " [" + OptNamen[i] + "]" : "";
            }
            return Text.TrimEnd();
        }
        /// <summary>
        /// Only sets flags: options already true stay true, so callers reset Optionen first, as
        /// MakeLizenzNr does.
        /// </summary>
        public static void SetAllOptionen(string Input, bool IsDemo)
        {
            string optText = Input;
            // Commas and semicolons are both accepted as separators.
            optText = optText.Replace(",", ";");
            string[] allOpt = optText.Split(';');
            Optionen[K_DEMO] = IsDemo;
            for (int i = 0; i <= allOpt.Length - 1; i++)
            {
                // Only trailing whitespace is removed, so an entry such as " LAG" keeps its
                // leading space and matches no name.
                optText = allOpt[i].TrimEnd();
                if (optText.Length > 0)
                {
                    SetOption(optText);
                }
            }

        }

        /// <summary>
        /// Matches case-insensitively against OptNamen from index 1 on, so DEMO cannot be switched
        /// on by name. Returns the option index, or -1 for an empty or unknown name, in which case
        /// nothing changes.
        /// </summary>
        public static int SetOption(string OptText)
        {
            int result = -1;
            string OptUPPercase = OptText.ToUpper();
            if (OptUPPercase.Length > 0)
            {
                for (int i = 1; i < Optionen.Length; i++)
                {
                    if (OptNamen[i].ToUpper() == OptUPPercase)
                    {
                        result = i;
                        Optionen[i] = true;
                        break;
                    }
                }
            }
            return result;
        }
        public static string ToBinary(int i)
        {
            return Convert.ToString(i, 2);
        }

        /// <summary>
        /// Removes dashes, pads with spaces and cuts four groups of four, so "1082" plus twelve
        /// digits becomes "1082-xxxx-xxxx-xxxx"; input past 16 characters is cut off, shorter input
        /// leaves blank groups.
        /// </summary>
        public static string FrmLizenzNr(string Input)
        {
            string retText = NurLizenzNr(Input);
            if (retText.Length > 0)
            {
                retText = retText + "                        ";
                retText = retText.Substring(0, 4) + "-" +
                retText.Substring(4, 4) + "-" +
                retText.Substring(8, 4) + "-" +
                retText.Substring(12, 4);
            }
            return retText;
        }
        public static string NurLizenzNr(string Input)
        {
            return (Input.Replace("-", ""));
        }
        /// <summary>
        /// Returns "" unless the e-mail is non-empty and ProgId and Version are positive. The
        /// result is two program characters, one year digit, one version digit and a 12-character
        /// code.
        /// </summary>
        public static string MakeLizenzNr(int ProgId, string EMail, int Version, int Jahr, bool IsDemo, string KlarTextOptionen)
        {
            string retText = "";
            if ((EMail.Length > 0) && (ProgId > 0) && (Version > 0))
            {
                // Resets the shared options so flags from a previous call do not leak into this
                // number.
                SetOptionen("");
                string OptionsString, Vers, Jah;

                if (KlarTextOptionen.Length > 0)
                {
                    SetAllOptionen(KlarTextOptionen, IsDemo);
                }
                else
                {
                    for (int i = 0; i < Optionen.Length; i++)
                    {
                        Optionen[i] = false;
                    }
                    Optionen[K_DEMO] = IsDemo;
                }
                OptionsString = GetOptionenString();

                // Keeps the last two characters of the id, so 10 gives "10" and 5 gives " 5".
                string ProgKenn = "  " + ProgId.ToString();
                string xhProg = ProgKenn.Substring(ProgKenn.Length - 2, 2);

                // Keeps only the last version digit: 3 becomes "03" and then "3", 12 becomes "2".
                Vers = Version.ToString().PadLeft(2, '0');
                Vers = Vers.Substring(1, 1);
                // Two-digit years are read as 20xx, so 18 becomes 2018.
                if (Jahr < 100)
                {
                    Jahr = 2000 + Jahr;
                }
                // Takes the fourth character of the year, so 2018 gives "8"; a year with fewer
                // than four digits makes Substring throw.
                Jah = Jahr.ToString();
                Jah = Jah.Substring(3, 1);
                // For ProgId 10, year 2018 and version 12 this is "1082 ". The trailing space is
                // dropped by the Substring(0, 4) below.
                retText = xhProg + Jah + Vers + " ";
                // Versions above 9 use the letter-table code, lower versions the hash code; both
                // return 12 characters, so the total is 16.
                if (Version > 9)
                {
                    retText = retText.Substring(0, 4) + InnerLizenzEx(EMail, Vers, OptionsString);
                }
                else
                {
                    retText = retText.Substring(0, 4) + InnerLizenz(EMail, Vers, OptionsString);
                }


            }
            return retText;
        }
        /// <summary>
        /// Filled on the first InnerLizenzEx call, when it is still empty.
        /// </summary>
        private static Dictionary<char, char> Translate = new Dictionary<char, char>();

        private static void MakeTranslate()
        {
            Translate = new Dictionary<char, char>();
            // 0 in Grund
            Translate.Add('A', '8');
            Translate.Add('D', '7');
            Translate.Add('E', '1');
            Translate.Add('F', '9');
            Translate.Add('H', '2');
            Translate.Add('I', '6');
            Translate.Add('K', '0');
            Translate.Add('S', '3');
            Translate.Add('W', '4');
            Translate.Add('O', '5');
        }

        /// <summary>
        /// Builds 8 characters from the e-mail and 4 from the options. Upper-cased letters with a
        /// Translate entry become digits and all other characters are dropped; the digits are
        /// repeated until there are at least nine and the first eight are kept. Without a single
        /// mapped letter, "123456789" is used instead.
        /// </summary>
        protected static string InnerLizenzEx(string EMail, string Version, string OPT)
        {
            string RetVal = "";
            string xhMail = "";
            string copyStr = "";

            if (Translate.Count == 0)
            {
                MakeTranslate();
            }
            int lMulti = GetOptionenNr(OPT);

            // Versionsnr mulimpl
            int tNum = Str2Int(Version);
            // Multiplies by the single version digit: options "00000101" (5) with version "2" give
            // 10, written as "0010". The largest value, 255 times 9, is 2295, which still fits in
            // four digits.
            lMulti = lMulti * tNum;

            RetVal = lMulti.ToString().PadLeft(4, '0');

            xhMail = "";
            string upMail = EMail.ToUpper();
            for (int i = 0; (i < upMail.Length); i++)
            {
                char TestChar = upMail[i];
                if (Translate.ContainsKey(TestChar))
                {
                    char tChar = Translate[TestChar];
                    xhMail += tChar.ToString();
                }
            }
            copyStr = xhMail;
            if (copyStr.Length > 0)
            {
                do
                {
                    copyStr += xhMail;
                } while (!(copyStr.Length >= 9));
            }
            else
            {
                copyStr = "123456789";
            }
            xhMail = copyStr.Substring(0, 8) + RetVal;

            return xhMail;
        }
        /// <summary>
        /// Erzeugt spezifische Lizenzinformationen aus der Mail-Adresse
        /// OPT -> Optionenstring
        /// Basis für die Lizenz
        /// </summary>
        /// <param name="EMail"></param>
        /// <param name="Version"></param>
        /// <param name="OPT"></param>
        /// <returns></returns>
        protected static string InnerLizenz(string EMail, string Version, string OPT)
        {
            string retText = Version + OPT + EMail.ToUpper();
            long x = retText.GetHashCode();
            // Works on a long, so Math.Abs cannot overflow even when the hash is Int32.MinValue.
            x = Math.Abs(x);

            retText = x.ToString();
            // Thirteen copies give at least 13 characters even for a one-digit hash, so taking the
            // first 12 below cannot go out of range.
            retText = retText + retText + retText + retText + retText + retText + retText + retText + retText + retText + retText + retText + retText;
            retText = retText.Substring(0, 12);
            return retText;
        }

        #region Testfunktionen wegen Lizenzkompatibilät
        /// <summary>
        /// Erzeugt eine 16-stellige Testnummer anhand von Mail, Aktueller Version (wegen Offsetsprung) und TestNummer
        /// 1. Ermittelt das ProgramSKZ aus der TestNummer e.g. MA12345678383000 -> 12
        /// 2. Analysiert OPtionenstring aus TestNummer (siehe unten)
        /// </summary>
        /// <param name="EMail">EMail-Adresse</param>
        /// <param name="TestNummer">Suchnummer</param>
        /// <param name="AktVersion">Versionsnummer auf das umgeschaltet werden soll</param>
        /// <returns>Liste der aktiven optioen</returns>
        public static string TestLizenzNr(string EMail, string TestNummer, int AktVersion)
        {
            // Starts from the demo state. Only a match in the search loop leaves a different
            // option set; input that fails a check clears every flag or returns early.
            string retText = "";
            SetOptionen("");
            if ((EMail.Length == 0) || (TestNummer.Length < 12))
            {
                for (int i = 0; i < Optionen.Length; i++)
                {
                    Optionen[i] = false;
                }
                return retText;
            }
            // Dashes are removed, so "1082-...." and "1082...." are checked alike; the program
            // number is then read from characters 0–1 and the version digit from character 3.
            string xhTest = NurLizenzNr(TestNummer).TrimEnd();
            // zuerst die Protionen ausleiern

            int xhProg, xhVers;
            xhProg = Str2Int(xhTest.Substring(0, 2));
            xhVers = Str2Int(xhTest.Substring(3, 1));
            string xxVers = AktVersion.ToString().PadLeft(2, '0');
            xxVers = xxVers.Substring(1, 1);

            // The version digit in the number must equal the last digit of AktVersion; otherwise
            // "" is returned with Optionen left in the demo state.
            if (xhVers != Str2Int(xxVers))
            {
                // Fehler Lizenz passt nicht auf Version
                return "";
            }
            string OPT = "".PadLeft(8, '0');
            // With version 10 and an all-zero option text that matches no name, this call leaves
            // every option false, DEMO included, and builds Translate through InnerLizenzEx; if
            // xhProg is not positive it returns at once and changes nothing.
            MakeLizenzNr(xhProg, EMail, 10, 2018, false, OPT);

            if ((xhProg > 0) && (xhTest.Length == 16))
            {
                // Brute-forces the option part: each of the 256 bit patterns is encoded and
                // compared against the last 12 characters of the number.
                int AnzVar = AnzVarianten();
                xhTest = xhTest.Substring(4, 12);

                string tNum;

                for (int i = 0; i < AnzVar; i++)
                {
                    // i in binary, padded to 8 digits, is the same layout GetOptionenString
                    // writes: DEMO on the lowest bit, ZAHL on the highest.
                    OPT = ToBinary(i);
                    OPT = OPT.PadLeft(8, '0');
                    if (AktVersion > 9)
                    {
                        tNum = bellaDor.InnerLizenzEx(EMail, xhVers.ToString(), OPT);
                    }
                    else
                    {
                        tNum = bellaDor.InnerLizenz(EMail, xhVers.ToString(), OPT);
                    }

                    if (tNum == xhTest)
                    {
                        for (int j = 0; j < Optionen.Length; j++)
                        {
                            // Character 7-j is option j, so "00000101" sets DEMO (j 0) and CRM (j
                            // 2).
                            if (OPT.Substring(7 - j, 1) == "1")    // wird von rechts her aufgelöst
                            {
                                Optionen[j] = true;
                            }
                            else
                            {
                                Optionen[j] = false;
                            }
                        }
                        retText = bellaDor.GetOptionenNamen();
                        // The first matching pattern wins and its names are returned; if none
                        // matches, "" comes back with Optionen as left by the call above.
                        break;
                    }
                }

            }
            else
            {
                return "";
            }
            return retText;
        }
        #endregion trickreich
        /// <summary>
        /// erzeugt anhand von Input, eMail und Version sämtliche möglichen Varianten aus und stellt sie in die Optionen-Progs
        /// </summary>
        /// <param name="EMail"></param>
        /// <param name="TestNummer">"Prog.Vers.Länge.Language</param>
        /// <param name="AktVersion"></param>
        /// <returns></returns>
        public static int CountLizenzNr(string EMail, string TestNummer, int AktVersion)
        {
            // Same search as TestLizenzNr, but returns 1 on a match and 0 otherwise, leaving the
            // matched options in Optionen. There is no minimum-length check; the number must still
            // be 16 characters after dashes are removed.
            int retNum = 0;
            bool newAlgo = AktVersion > 9;
            SetOptionen("");
            if ((EMail.Length == 0) || (TestNummer.Length == 0))
            {
                for (int i = 0; i < Optionen.Length; i++)
                {
                    Optionen[i] = false;
                }
                return 0;
            }
            // Appending spaces and trimming them again also strips any trailing blanks of the
            // input before the length test.
            string xhTest = NurLizenzNr(TestNummer) + "          ";
            xhTest = xhTest.TrimEnd();

            int xhProg, xhVers;
            string xhOption;
            xhProg = Str2Int(xhTest.Substring(0, 2));
            xhVers = Str2Int(xhTest.Substring(3, 1));
            string xxVers = AktVersion.ToString().PadLeft(2, '0');
            xxVers = xxVers.Substring(1, 1);

            if (xhVers != Str2Int(xxVers))
            {
                // Fehler Lizenz passt nicht auf Version
                return 0;
            }

            if ((xhProg > 0) && (xhTest.Length == 16))
            {
                int AnzVar = AnzVarianten();
                xhTest = xhTest.Substring(4, 12);
                string tTest;
                for (int i = 0; i < AnzVar; i++)
                {
                    xhOption = ToBinary(i);
                    xhOption = xhOption.PadLeft(8, '0');

                    if (newAlgo)
                    {
                        tTest = InnerLizenzEx(EMail, xhVers.ToString(), xhOption);
                    }
                    else
                    {
                        tTest = InnerLizenz(EMail, xhVers.ToString(), xhOption);
                    }
                    if (tTest == xhTest)
                    {
                        for (int j = 0; j < Optionen.Length; j++)
                        {
                            if (xhOption.Substring(7 - j, 1) == "1")    // wird von rechts her aufgelöst
                            {
                                Optionen[j] = true;
                            }
                            else
                            {
                                Optionen[j] = false;
                            }
                        }
                        // The break ends the search after the first match, so the count never
                        // exceeds 1.
                        retNum += 1;
                        break;
                    }
                }
            }
            return retNum;
        }


        /// <summary>
        /// Lists every set option in upper case, DEMO included, e.g. "[DEMO] - [CRM]"; with none
        /// set it returns "".
        /// </summary>
        public static string FrmOptionen()
        {
            string Text = "";
            for (int i = 0; i < Optionen.Length; i++)
            {
                if (Optionen[i])
                {
                    Text += "[" + OptNamen[i].ToUpper() + "] - ";
                }
            }
            // Strips the separator left after the last entry.
            if (Text.EndsWith(" - "))
            {
                Text = Text.Substring(0, Text.Length - 3);
            }
            return Text;
        }
        #endregion
    }
}
