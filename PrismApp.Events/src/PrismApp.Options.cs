using System.IO;
using System.Text;
using System.Xml.Serialization;
using System;
using Prism.Mvvm;
using PrismApp.Contract.Include;

namespace PrismApp.Events
{
  // classe de base pour les options
  [Serializable]
  public abstract class BindableOption : BindableBase, IBindableOption
  {
    private bool _isModified;

    // charger un fichier Xml
    public static T Load<T>(string fileName) where T : BindableOption, new()
    {
      // Loads the named XML file; if it is missing, writes a file of defaults there and returns
      // that. An unreadable file is kept, and the defaults are returned.
      T result = new T();
      if (File.Exists(fileName))
      {
        try
        {
          // Any read or parse error falls through to the defaults path below, which leaves the
          // existing file alone.
          using (StreamReader fs = new StreamReader(fileName, Encoding.UTF8))
          {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            result = serializer.Deserialize(fs) as T;
            result.KonfigDatei = fileName;
            // Setting KonfigDatei marks the object modified, so the flag is cleared after it.
            result.IsModified = false;
            return result;
          }
        }
        catch
        {
        }
      }
      // A fresh object, so nothing partly deserialized is kept.
      result = new T();
      result.Default(); // assign default values
      string path = Path.GetDirectoryName(fileName);
      // An empty directory part means a bare file name in the working directory, so no folder is
      // created.
      if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }
      if (!File.Exists(fileName))
      {
        using (StreamWriter fs = new StreamWriter(fileName, false, Encoding.UTF8))
        {
          XmlSerializer serializer = new XmlSerializer(typeof(T));
          //Write XML
          serializer.Serialize(fs, result);
        }
      }
      result.KonfigDatei = fileName;
      result.IsModified = false;
      return result;

    }

    public BindableOption()
    {
      // The constructor applies defaults, so XML deserialization starts from them and only
      // overwrites the elements present.
      Default();
    }

    protected string konfigDatei = "";

    protected override bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
      // Only a real change of value sets IsModified; assigning the same value leaves it alone.
      if (base.SetProperty(ref storage, value, propertyName))
      {
        IsModified = true;
        return true;
      }
      return false;
    }

    // modifié ?
    public bool IsModified
    {
      get { return _isModified; }
      set { if (value != _isModified) { _isModified = value; } }
    }

    // fichier de configuration
    [XmlIgnore]
    public string KonfigDatei
    {
      get { return konfigDatei; }
      set { SetProperty(ref konfigDatei, value, nameof(KonfigDatei)); }
    }

    // dossier du fichier
    [XmlIgnore]
    public string KonfigPfad
    {
      // Empty or null KonfigDatei gives a null or throwing result from Path.GetDirectoryName.
      get { return Path.GetDirectoryName(KonfigDatei); }
    }

    // valeurs par défaut
    public virtual void Default() { }

    // sauvegarder en xml
    public virtual bool Save(string FileName = "")
    {
      string fileName = FileName;
      // An empty argument saves back to the loaded file; if both are empty nothing is written and
      // false is returned.
      if (fileName.Length == 0)
        fileName = KonfigDatei;
      if (fileName.Length > 0)
      {
        if (File.Exists(fileName))
          File.Delete(fileName);
        using (StreamWriter fs = new StreamWriter(fileName, false, Encoding.UTF8))
        {
          // Uses the runtime type so the derived class's properties are written.
          XmlSerializer serializer = new XmlSerializer(GetType());
          //Write XML
          serializer.Serialize(fs, this);
        }
        IsModified = false;
        return File.Exists(fileName);
      }
      return false;
    }
  }
}
