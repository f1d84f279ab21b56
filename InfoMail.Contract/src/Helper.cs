/*
 * Provides static helpers for paths, files, address lists and plain-text mail logs, plus a base
 * class for settings objects that report property changes and save themselves as XML. Addresses
 * are read from a JSON file if one exists, otherwise from an XML dataset. Both loaders, and the
 * text loader, check each address with MailAddress and the MailTest regex, and mark duplicates or
 * invalid entries in MAIL_STATUS. MailerLog and ErrorLog append pipe-separated lines that
 * ReadMailer, MailerToLog and CheckMailerStatus split again on the same separator. IM_Util reports
 * copy and XML-load failures through the shared static LastError. NotificationBase keeps
 * GlobalError and FileName as statics shared by all derived types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace InfoMail.Contract
{
  /// <summary>
  /// Stateless static helpers except for LastError, which is shared by every caller and overwritten
  /// by each FileKopieren or LoadAdressenXML call.
  /// </summary>
  public class IM_Util
  {
    /// <summary>
    /// Field separator for both log files; the log readers split on this same character, so a name
    /// or text containing it adds extra fields.
    /// </summary>
    private const string trenn = "|";
    private const string error = "Error";
    private const string mail = "Mailer";
    /// <summary>
    /// Cleared at the start of FileKopieren and LoadAdressenXML; holds the message of the last
    /// exception they caught, or "Adressen nicht vorhanden" when the XML file is missing.
    /// </summary>
    public static string LastError { get;protected set; }

    /// <summary>
    /// Returns true if the folder already exists or was created; an empty path or any exception
    /// gives false, and a null path is not accepted.
    /// </summary>
    public static bool MakePath(string Zielpfad)
    {
      if (Zielpfad.Length > 0)
      {
        try
        {
          // FullPath adds a trailing separator, so "C:\Data" and "C:\Data\" name the same folder
          // here.
          if (Directory.Exists(FullPath(Zielpfad)))
          {
            return true;
          }

          string x = FullPath(Zielpfad);
          Directory.CreateDirectory(x);
          return Directory.Exists(x);
        }
        catch { }
      }
      return false;
    }

    /// <summary>
    /// Delete a File
    /// </summary>
    /// <param name="FileName">FullPath and Name</param>
    /// <returns></returns>
    public static bool FDel(string FileName)
    {
      try
      {
        File.Delete(FileName);
      }
      catch
      {
        // A first delete can fail on a read-only file, so the attributes are reset to Normal and
        // the delete is tried once more; a second failure is swallowed.
        try
        {
          File.SetAttributes(FileName, FileAttributes.Normal);

          File.Delete(FileName);
        }
        catch
        {
        }
      }

      // Success is judged by the file being gone, so a file that never existed also gives true.
      return !File.Exists(FileName);
    }

    /// <summary>
    /// Sicherstellen das auf dem String ein Directory Separator ist
    /// </summary>
    /// <param name="Input"></param>
    /// <returns></returns>
    public static string FullPath(string Input)
    {
      // Null or empty gives an empty string; otherwise one separator is appended if missing, e.g.
      // "C:\Temp" becomes "C:\Temp\" on Windows.
      if (Input?.Length > 0)
      {
        if (!Input.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
          return Input + Path.DirectorySeparatorChar.ToString();
        }
        return Input;
      }
      return string.Empty;
    }

    /// <summary>
    /// Returns the folder part with a trailing separator, e.g. "C:\a\b.txt" gives "C:\a\"; a root
    /// such as "C:\" has no parent and gives "".
    /// </summary>
    public static string FilePath(string Input)
    {
      if (Input?.Length > 0)
      {
        return FullPath(Input.Length > 0 ? Path.GetDirectoryName(Input) : "");
      }
      return string.Empty;
    }

    /// <summary>
    /// Null or empty input gives "", otherwise the name with extension as Path.GetFileName returns
    /// it.
    /// </summary>
    public static string FileName(string Input)
    {
      if (Input?.Length > 0)
      {
        if (Input.Length > 0)
        {
          return Path.GetFileName(Input);
        }
        return "";
      }
      return string.Empty;
    }

    /// <summary>
    /// Return File Name without Extension
    /// </summary>
    /// <param name="Input"></param>
    /// <returns></returns>
    public static string FileNameOhne(string Input)
    {
      // Null or empty gives "", so callers never receive null from these Path wrappers.
      if (Input?.Length > 0)
      {
        if (Input.Length > 0)
        {
          return Path.GetFileNameWithoutExtension(Input);
        }
        return "";
      }
      return string.Empty;
    }

    /// <summary>
    /// The extension keeps its leading dot, e.g. ".json"; a name without one gives "".
    /// </summary>
    public static string FileExtension(string Input)
    {
      if (Input?.Length > 0)
      {
        if (Input.Length > 0)
        {
          return Path.GetExtension(Input);
        }
        return "";
      }
      return string.Empty;
    }

    /// <summary>
    /// Get File Size in KB
    /// </summary>
    /// <param name="Datei"></param>
    /// <returns></returns>
    public static long FileSize(string Datei)
    {
      if (Datei.Length > 0)
      {
        long erg = 0;
        try
        {
          FileInfo f = new FileInfo(Datei);
          erg = f.Length;
        }
        catch
        {
          erg = 0;
        }
        // A missing or unreadable file counts as size 0 instead of throwing.
        if (erg > 0)
        {
          // Integer division rounds down, so 1500 bytes gives 1 and anything under 1024 bytes
          // gives 0.
          erg /= 1024L;
        }
        return erg;
      }
      return 0;
    }

    /// <summary>
    /// Copies with overwrite and returns true only if the copy ran and, with Verify, both files
    /// have the same length; empty paths give false without touching the disk.
    /// </summary>
    public static bool FileKopieren(string sourceFile, string destFile, bool Neuer = true, bool Verify = true)
    {
      bool status = sourceFile.Length > 0 && destFile.Length > 0;
      DateTime destTime = DateTime.MinValue;
      DateTime sourceTime = DateTime.MinValue;

      LastError = "";

      // With Neuer set and an existing target, the copy is skipped unless the source is strictly
      // newer; equal write times (10:00 and 10:00) return false at once and leave LastError empty.
      if (status & Neuer && File.Exists(destFile))
      {
        try
        {
          destTime = File.GetLastWriteTime(destFile);
        }
        catch
        {
          destTime = DateTime.MinValue;
        }
        try
        {
          sourceTime = File.GetLastWriteTime(sourceFile);
        }
        catch
        {
          sourceTime = DateTime.MinValue;
        }
        // Only a readable target time makes the check apply; if just the source time failed, it
        // stays at MinValue and the copy is refused.
        if (destTime > DateTime.MinValue)
        {
          status = sourceTime > destTime;
          if (!status) { return false; }
        }
      }

      if (status)
      {
        try
        {
          // Overwrite is on because the timestamp check above has already decided whether
          // replacing the target is wanted.
          File.Copy(sourceFile, destFile, true);
        }
        catch (Exception exc)
        {
          LastError = exc.ToString();
          status = false;
        }
      }

      // Lengths are read by opening each file; an unreadable source counts as -1 and then never
      // equals a real target length.
      if (status & Verify)
      {
        long destLen = 0, sourceLen = 0;

        try
        {
          FileStream f1 = File.Open(sourceFile, FileMode.Open, FileAccess.Read);
          sourceLen = f1.Length;
          f1.Close();
        }
        catch (Exception e)
        {
          LastError = e.Message;
          sourceLen = -1;
        }
        try
        {
          FileStream f2 = File.Open(destFile, FileMode.Open, FileAccess.Read);
          destLen = f2.Length;
          f2.Close();
        }
        catch (Exception e)
        {
          LastError = e.Message;
          destLen = -1;
        }
        // An unreadable target always fails verification, whatever the source length.
        if (destLen < 0)
        {
          status = false;
        }
        else
        {
          status = destLen == sourceLen;
        }
      }

      return status;
    }

    /// <summary>
    /// Generiert eine neue GUID geschweifte Klammern immer dran
    /// </summary>
    /// <returns></returns>
    public static string NewGuid()
    {
      Guid neu = Guid.NewGuid();

      string erg = neu.ToString();
      if (erg.Length == 38)
      { return erg; }
      // Guid.ToString() gives the 36-character form, so the result is wrapped in braces to the
      // 38-character "{…}" form.
      return "{" + erg + "}";
    }

    /// <summary>
    /// Looks on every ready fixed drive for the service JSON in a Config folder under the product
    /// folder, and returns that product folder if it exists, otherwise "".
    /// </summary>
    public static string GetQuavatorRoot()
    {
      DriveInfo[] systemDrives = DriveInfo.GetDrives();
      Dictionary<string, DateTime> gefunden = new Dictionary<string, DateTime>();
      string ModulName = "\\Config\\quavatorService.json";

      foreach (DriveInfo drive in systemDrives)
      {
        // Removable, network and not-ready drives are skipped, so only local disks are probed.
        if (drive.IsReady && drive.DriveType == DriveType.Fixed)
        {
          string s = Path.Combine(drive.Name, "quavatorSystems" + ModulName);
          if (File.Exists(s))
          {
            FileInfo f = new FileInfo(s);
            gefunden.Add(s, f.LastAccessTime);
          }
        }
      }

      string erg = "";

      // No hit gives "" and one hit is taken directly; with several, the file accessed most
      // recently wins.
      switch (gefunden.Count)
      {
        case 0:
          return "";
        case 1:
          foreach (KeyValuePair<string, DateTime> item in gefunden)
          {
            erg = item.Key;
            break;
          }

          break;
        default:
          // Access times more than twelve years old never win; if every hit is older, erg stays ""
          // and the method returns "".
          DateTime lastZugriff = DateTime.Now.AddYears(-12);

          foreach (KeyValuePair<string, DateTime> item in gefunden)
          {
            if (item.Value > lastZugriff)
            {
              erg = item.Key;
              lastZugriff = item.Value;
            }
          }
          break;
      }
      // Removing the module suffix leaves the quavatorSystems folder, for example
      // "C:\quavatorSystems".
      erg = erg.Replace(ModulName, "");
      if (Directory.Exists(erg))
      {
        return erg;
      }
      return "";
    }
    /// <summary>
    /// Get Pfad für InfoMail
    /// </summary>
    /// <returns></returns>
    public static string GetQuavatorInfoMail()
    {
      string Root = GetQuavatorRoot();

      if (Directory.Exists(Root))
      {
        // The search is recursive under the root; the first "InfoMail" folder the call returns is
        // used, and a missing root gives "".
        string[] p = Directory.GetDirectories(Root, "InfoMail", SearchOption.AllDirectories);
        return p.Length > 0 ? p[0] : "";
      }

      return "";
    }

    /// <summary>
    /// Program Files folder of the running process, always ending in a backslash.
    /// </summary>
    public static string ProgrammDir
    {
      get
      {
        string erg = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

        return erg.EndsWith("\\") ? erg : erg + @"\";
      }
    }

    /// <summary>
    /// Shared documents folder plus a fixed vendor subfolder, ending in a separator via FullPath.
    /// </summary>
    public static string PublicDokuments
    {
      get
      {
        string erg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "quavator systems");
        return FullPath(erg);
      }
    }

    /// <summary>
    /// Machine-wide application data plus the same vendor subfolder; LokalConfigDir and
    /// LokalConfigDatei build on it.
    /// </summary>
    public static string CommonData
    {
      get
      {
        string erg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "quavator systems");

        return FullPath(erg);
      }
    }

    /// <summary>
    /// Per-user roaming application data plus the vendor subfolder, with a trailing separator.
    /// </summary>
    public static string UserPfadOS
    {
      get
      {
        string erg = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "quavator systems");

        return FullPath(erg);
      }
    }

    /// <summary>
    /// Der Pfad wo sich die amails - bei jedem PC kann hier was anderes stehen
    /// </summary>
    /// <returns></returns>
    public static string LokalConfigDir()
    {
      // Unlike CommonData, this result has no trailing separator, because Path.Combine does not
      // add one.
      string erg = Path.Combine(CommonData, "InfoMail");
      return erg;
    }

    /// <summary>
    /// Full path of the config file inside the LokalConfigDir folder.
    /// </summary>
    public static string LokalConfigDatei()
    {
      return Path.Combine(CommonData, "InfoMail", IM_Defines.CONFIG_DATEI);
    }

    /// <summary>
    /// Builds a fixed list of four sample entries with first name, last name and e-mail filled in.
    /// </summary>
    public static List<Adresse> MakeAdressen()
    {
      List<Adresse> nNew = new List<Adresse>();

      Adresse a = new Adresse { VORNAME = "Max", NAME = "Muster", EMAIL = "max@family.example" };
      nNew.Add(a);

      a = new Adresse { VORNAME = "Paul", NAME = "Muster", EMAIL = "paul@family.example" };
      nNew.Add(a);

      a = new Adresse { VORNAME = "Lena", NAME = "Muster", EMAIL = "paul@family.example" };
      nNew.Add(a);

      a = new Adresse { VORNAME = "Anna", NAME = "Muster", EMAIL = "anna@family.example" };
      nNew.Add(a);

      return nNew;
    }

    //Funktion zum Laden einer vorhanden Adressdatei (JSON oder XML).
    public static List<Adresse> LoadAdressen(string Pfad)
    {
      List<Adresse> anwe = new List<Adresse>();

      // The JSON file takes precedence; the XML dataset is read only when no JSON file exists, and
      // with neither the list stays empty.
      string fileJson = Path.Combine(Pfad, IM_Defines.MX_ADR_JSON);
      if (IM_Extensions.IsFile(fileJson))
      {
        anwe = LoadAdressenJSON(fileJson);
      }
      else
      {
        string fileXML = Path.Combine(Pfad, IM_Defines.MX_ADRESSEN);
        if (IM_Extensions.IsFile(fileXML))
        {
          anwe = LoadAdressenXML(fileXML);
        }
      }

      // Runs on every result, including the empty one, so both formats go through the same step
      // before return.
      IM_Extensions.CheckAddressen(anwe);
      return anwe;
    }
    //Funktion zum Laden einer vorhanden XML Adressdatei. 
    public static List<Adresse> LoadAdressenXML(string DateiName)
    {
      LastError = "";
      List<Adresse> endErg = new List<Adresse>();
      // Upper-cased addresses already accepted in this file, used to find duplicates regardless of
      // case.
      List<string> imail = new List<string>();

      if (File.Exists(DateiName))
      {
        XDocument xmlDoc = null;
        try
        {
          xmlDoc = XDocument.Load(DateiName);
          int iAnsprech = 0, iADRESSEN = 0;
          try
          {
            iAnsprech = xmlDoc.Element("NewDataSet").Elements("Ansprech").Count();
          }
          catch
          {
            iAnsprech = 0;
          }
          try
          {
            iADRESSEN = xmlDoc.Element("NewDataSet").Elements("ADRESSEN").Count();
          }
          catch
          {
            iADRESSEN = 0;
          }

          // Reads whichever record element the dataset holds more of; on a tie, e.g. 0 and 0,
          // "ADRESSEN" is used.
          string p1 = iAnsprech > iADRESSEN ? "Ansprech" : "ADRESSEN";


          foreach (XElement element in xmlDoc.Element("NewDataSet").Elements(p1))
          {
            Adresse neu = new Adresse();

            bool novi = false;

            foreach (XElement element2 in element.Elements())
            {
              string s1 = element2.Value?.TrimEnd();
              // novi is reset for each child element and set only by a non-empty EMAIL, so a
              // record is added right after its EMAIL element and records without an address are
              // left out.
              novi = false;

              switch (element2.Name.ToString())
              {
                case "ID":
                  neu.ID = s1;
                  break;
                case "ADR_ID":
                  neu.ADR_ID = s1;
                  break;
                case "ADR_TYP":
                  neu.ADR_TYP = s1;
                  break;
                case "ANREDE":
                  neu.ANREDE = s1;
                  break;
                case "VORNAME":
                  neu.VORNAME = s1;
                  break;
                case "NAME":
                  neu.NAME = s1;
                  break;
                case "FIRMA":
                  neu.FIRMA = s1;
                  break;
                case "EMAIL":
                  neu.EMAIL = s1.Trim();
                  if (neu.EMAIL.Length > 0)
                  {
                    try
                    {
                      novi = true;
                      MailAddress ma = new System.Net.Mail.MailAddress(neu.EMAIL);
                      neu.EMAIL = ma.Address;
                      // A duplicate is still added but marked "# Dublette"; only addresses that
                      // pass MailTest are remembered, so a repeated invalid address is marked
                      // invalid, not duplicate.
                      if (imail.Contains(ma.Address.ToUpper()))
                      {
                        neu.MAIL_STATUS = "# Dublette";
                      }
                      else
                      {
                        // MailAddress accepts forms the stricter MailTest regex rejects; those
                        // entries stay in the list marked invalid.
                        if (MailTest(neu.EMAIL))
                        {
                          imail.Add(ma.Address.ToUpper());
                        }
                        else
                        {
                          neu.MAIL_STATUS = "# Keine gültige MailAdresse";
                        }
                      }
                    }
                    catch
                    {
                      neu.MAIL_STATUS = "# Keine gültige MailAdresse";
                      novi = true;
                    }
                  }
                  break;
                case "MAIL_STATUS":
                  neu.MAIL_STATUS = s1.Trim();
                  break;
                default:
                  break;

              }
              // The record is added by reference, so child elements after EMAIL, such as a
              // MAIL_STATUS element, still change the entry already in the list and can overwrite
              // the status set above.
              if (novi)
              {
                endErg.Add(neu);
                if (Environment.UserName.ToUpper() == "MAX")
                {
                  if (endErg.Count > 100)
                  {
                    break;
                  }
                }
              }
            }
          }
        }
        catch (Exception e)
        {
          // Malformed XML or a missing NewDataSet root ends reading here; records read before the
          // failure are kept.
          LastError = e.Message;
        }
      }
      else
      {
        LastError = "Adressen nicht vorhanden";
      }
      if (endErg.Count > 0)
      {
        // LINQ OrderBy is stable, so the second sort by FIRMA keeps the NAME order within each
        // company, giving a FIRMA-then-NAME order.
        endErg = endErg.OrderBy(x => x.NAME).OrderBy(x => x.FIRMA).ToList();
      }

      return endErg;
    }

    /// <summary>
    /// Laden der Adressen aus Json Datei
    /// </summary>
    /// <param name="DateiName"></param>
    /// <returns></returns>
    public static List<Adresse> LoadAdressenJSON(string DateiName)
    {
      List<Adresse> endErg = new List<Adresse>();

      if (DateiName.Length > 0)
      {
        if (File.Exists(DateiName))
        {
          // Reads the whole file as a JSON array of Adresse; malformed JSON throws to the caller,
          // and a missing file or empty path gives an empty list.
          endErg = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Adresse>>(File.ReadAllText(DateiName));
        }
      }
      return endErg;
    }

    // Funktion zum Laden von Adressen aus einer einfachen Textdatei. 
    // Die Datei kann nur EMailadressen enthalten, dann wird von kryptischen Adressen auf Name geschlossen. 
    // Schöner ist natürlich, wenn Name vorhanden ist, geht dann über .Net MailAddress()
    // Firmenname wird nicht erkannt.
    public static List<Adresse> LoadAdressenText(string DateiName)
    {
      List<Adresse> newAnwender = new List<Adresse>();
      if (DateiName.Length > 0)
      {
        List<string> imail = new List<string>();
        bool novi;
        if (File.Exists(DateiName))
        {
          string[] eMails = File.ReadAllLines(DateiName);
          foreach (string zeile in eMails)
          {
            novi = false;
            string status = "";
            string DisplayAdresse = "";
            string MailAdresse = "";

            try
            {
              MailAddress eMail = new System.Net.Mail.MailAddress(zeile);
              MailAdresse = eMail.Address;
              DisplayAdresse = eMail.DisplayName;
              // Duplicates (case-insensitive) are left out of the result entirely, unlike the XML
              // loader, which keeps them marked.
              if (imail.Contains(MailAdresse.ToUpper()))
              {
                novi = false;
                status = "# Dublette";
              }
              else
              {
                novi = true;
                if (MailTest(MailAdresse))
                {
                  imail.Add(MailAdresse.ToUpper());
                }
                else
                {
                  status = "# Keine gültige MailAdresse";
                }
              }
            }
            catch
            {
              // Lines MailAddress cannot parse, including blank lines, are still added with empty
              // NAME and EMAIL and the invalid status.
              novi = true;
              status = "# Keine gültige MailAdresse";
            }
            if (novi)
            {

              Adresse an = new Adresse { NAME = DisplayAdresse, EMAIL = MailAdresse, MAIL_STATUS = status };
              newAnwender.Add(an);
            }
          }
        }
      }
      return newAnwender;
    }



    /// <summary>
    /// True only for a non-blank string matching the pattern below; a null argument is not
    /// accepted.
    /// </summary>
    public static bool MailTest(string eMail)
    {
      if (eMail.TrimEnd().Length > 0)
      {
        Regex objNotWholePattern = new Regex("^(([A-Za-z0-9]+_+)|" +
                              "([A-Za-z0-9]+\\-+)|([A-Za-z0-9]+\\.+)|" +
                              "([A-Za-z0-9]+\\++))*[A-Za-z0-9]+@" +
                              "((\\w+\\-+)|(\\w+\\.))*\\w{1,63}\\.[a-zA-Z]{2,6}$");
        return objNotWholePattern.IsMatch(eMail);
      }
      else
      {
        return false;
      }
    }


    /// <summary>
    /// Appends "Mail|Name|date|time|Text" in UTF-8 to Error.Log in Pfad, creating the file if
    /// needed; date and time use the current culture's short formats.
    /// </summary>
    public static void ErrorLog(string Pfad, string Name, string Mail, string Text)
    {
      string dateiName = Path.Combine(Pfad, "Error.Log");
      string eintrag = Mail + trenn + Name + trenn + DateTime.Now.ToShortDateString() + trenn + DateTime.Now.ToShortTimeString() + trenn + Text + Environment.NewLine;
      File.AppendAllText(dateiName, eintrag, Encoding.UTF8);
    }

    /// <summary>
    /// Appends "Mail|Name|date|time" to Mailer.Log; the readers below depend on the address being
    /// the first field.
    /// </summary>
    public static void MailerLog(string Pfad, string Name, string Mail)
    {
      string dateiName = Path.Combine(Pfad, "Mailer.Log");
      string eintrag = Mail + trenn + Name + trenn + DateTime.Now.ToShortDateString() + trenn + DateTime.Now.ToShortTimeString() + Environment.NewLine;
      File.AppendAllText(dateiName, eintrag, Encoding.UTF8);
    }
    /// <summary>
    /// Deletes both log files through FDel; missing files count as success and failures are not
    /// reported.
    /// </summary>
    public static void ClearLog(string Pfad)
    {
      FDel(Path.Combine(Pfad, "Error.Log"));
      FDel(Path.Combine(Pfad, "Mailer.Log"));
    }

    /// <summary>
    /// Returns the address part of each Mailer.Log line; the file must exist, since ReadAllLines
    /// throws otherwise.
    /// </summary>
    public static List<string> ReadMailer(string Pfad)
    {
      List<string> LogList = new List<string>();

      string[] l = File.ReadAllLines(Path.Combine(Pfad, "Mailer.Log"));
      if (l != null)
      {
        foreach (string item in l)
        {
          // A line without the separator, or one starting with it (index 0), is returned whole.
          int p = item.IndexOf(trenn);
          if (p > 0)
          {
            LogList.Add(item.Substring(0, p));
          }
          else
          {
            LogList.Add(item);
          }
        }
      }
      return LogList;
    }

    /// <summary>
    /// Builds a report with one line per logged send; a missing log gives a single "not present"
    /// line.
    /// </summary>
    public static string MailerToLog(string Pfad)
    {
      StringBuilder rep = new StringBuilder();
      string dateiName = Path.Combine(Pfad, "Mailer.Log");
      if (File.Exists(dateiName))
      {
        string[] l = File.ReadAllLines(dateiName);
        if (l != null)
        {
          foreach (var item in l)
          {
            string[] x = item.Split(trenn.ToCharArray());
            if (x != null)
            {
              if (x.Length > 2)
              {
                // Reorders the fields, e.g. "<mail>|<name>|<date>|<time>" becomes
                // "<name>\t<date>\t<mail>"; lines with fewer than three fields are dropped.
                rep.AppendLine(string.Format("{0}\t{1}\t{2}", x[1], x[2], x[0]));
              }
            }
          }
        }
      }
      else
      {
        rep.AppendLine(string.Format("Datei " + dateiName + " nicht vorhanden"));
      }
      return rep.ToString();
    }

    /// <summary>
    /// Feeds each Mailer.Log line with at least three fields to SetMailStatus in file order; an
    /// empty list or a missing log does nothing.
    /// </summary>
    public static void CheckMailerStatus(List<Adresse> Liste, string Pfad)
    {
      if (Liste.Count > 0)
      {
        string dateiName = Path.Combine(Pfad, "Mailer.Log");

        if (File.Exists(dateiName))
        {
          string[] l = File.ReadAllLines(dateiName);
          if (l != null)
          {
            foreach (var item in l)
            {
              string[] x = item.Split(trenn.ToCharArray());
              if (x.Length > 2)
              {
                // Passes the address field and the date field, in that order.
                Liste.SetMailStatus(x[0], x[2]);
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Base for settings objects: raises PropertyChanged, tracks unsaved changes in IsModified, and
  /// loads or saves the derived type as XML.
  /// </summary>
  public abstract class NotificationBase : System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// Returns the deserialized object with IsModified cleared, or a fresh new T when the file is
    /// missing or unreadable.
    /// </summary>
    public static T Load<T>(string fileName) where T : NotificationBase, new()
    {
      // These statics are shared by every derived type, so each Load overwrites the error and file
      // name left by any earlier Load.
      GlobalError = "";
      FileName = "";

      T ret = new T();

      if (File.Exists(fileName))
      {
        try
        {
          using (StreamReader r = new System.IO.StreamReader(fileName, Encoding.UTF8))
          {
            FileName = fileName;
            XmlSerializer ser = new XmlSerializer(typeof(T));
            T des = ser.Deserialize(r) as T;
            // Deserializing runs the property setters, which set IsModified, so it is cleared to
            // mark the loaded state as saved.
            des.IsModified = false;
            return des;
          }
        }
        catch (Exception ex)
        {
          FileName = "";
          GlobalError = "!" + ex.Message;
        }
      }
      // A missing file or one that fails to load gives the new T made above.
      return ret;
    }

    #region PropertyChanged 
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Compares with object.Equals; an equal value changes nothing, raises no event and returns
    /// false.
    /// </summary>
    protected virtual bool SetProperty<T>(ref T field, T value,
                                         [CallerMemberName] string propertyName = "")
    {
      if (!object.Equals(field, value))
      {
        field = value;
        // IsModified is set before the event is raised, so handlers already see the object as
        // changed.
        if (!IsModified)
        {
          IsModified = true;
        }

        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        return true;
      }
      return false;
    }

    /// <summary>
    /// Raises PropertyChanged for a given name without changing a field or IsModified; an empty
    /// name is ignored.
    /// </summary>
    protected void FireEvent(string propertyName)
    {
      if (propertyName.Length > 0)
      {

        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }
    }


    #endregion PropertyChanged

    #region IsModified
    /// <summary>
    /// Kept out of XML, JSON and property grids, so a saved file never carries the dirty flag.
    /// </summary>
    [Browsable(false)]
    [Newtonsoft.Json.JsonIgnore]
    [XmlIgnore]
    public virtual bool IsModified { get; set; }
    #endregion IsModified

    public NotificationBase()
    {
      IsModified = false;
    }

    #region SetString
    /// <summary>
    /// Null is returned as is; with MaxLen 5, "abcdefg" gives "abcde" and "ab  " gives "ab", but a
    /// cut string is not trimmed, so "abcd   " gives "abcd ".
    /// </summary>
    protected string SetString(string Input, int MaxLen)
    {
      if (Input != null)
      {
        if (MaxLen > 1)
        {
          if (Input.Length > MaxLen)
          {
            return Input.Substring(0, MaxLen);
          }
          else
          {
            return Input.TrimEnd();
          }
        }
        else
        {
          if (Input.Length > 0)
          {
            // For MaxLen of 1 or less, non-empty input becomes its first non-blank character, e.g.
            // "  x" gives "x", while all-blank input gives " "; an empty string is returned as is.
            return (Input.Trim() + " ")[0].ToString();
          }
        }

      }
      return Input;
    }
    #endregion SetString

    /// <summary>
    /// Default file name from the runtime type, e.g. a type "MyNs.Settings" gives
    /// "MyNs.Settings.Config", a relative path resolved against the current directory.
    /// </summary>
    protected virtual string KonfigDatei()
    {
      return this.GetType().FullName + ".Config";
    }

    /// <summary>
    /// Empty after a successful Load; after a failed one it holds the exception message prefixed
    /// with "!".
    /// </summary>
    public static string GlobalError = "";
    /// <summary>
    /// Path of the last successful Load, shared across all derived types; Save's parameter of the
    /// same name hides it.
    /// </summary>
    protected static string FileName = "";


    /// <summary>
    /// Setzt den  IsModified for savety false
    /// </summary>
    /// <param name="status"></param>
    public virtual void ResetModified(bool status = false)
    {
      IsModified = status;
    }

    /// <summary>
    /// An empty name falls back to KonfigDatei(); the runtime type is serialized, so Load must be
    /// called with the same type to read it back.
    /// </summary>
    public virtual bool Save(string FileName = "")
    {
      switch (FileName)
      {
        case "":
          FileName = KonfigDatei();
          break;

      }

      if (FileName.Length > 0)
      {
        // The old file is deleted first and the new one written with UTF-8 encoding.
        if (File.Exists(FileName))
        {
          File.Delete(FileName);
        }
        using (StreamWriter streamWrite = new StreamWriter(FileName, false, Encoding.UTF8))
        {
          XmlSerializer writer = new XmlSerializer(this.GetType());
          writer.Serialize(streamWrite, this);
        }

        // Reached only if serializing did not throw; an exception goes to the caller and leaves
        // IsModified set.
        this.IsModified = false;

        return File.Exists(FileName);
      }
      return false;
    }

  }

}
