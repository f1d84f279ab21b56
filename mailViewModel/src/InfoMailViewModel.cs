/*
 * Prism view model for the mail program. It loads the mail-directory configuration and the licence
 * state, and it opens projects stored as year/name folders under the mail directory. It fills the
 * current project's address list from CSV files, vCard files or an external import program, and
 * sends mails from that list either one at a time or as a background batch. Commands are created
 * lazily, and their can-execute checks read the shared state: Lokal, CurrentProject, the Adressen
 * collection and the pending CSV import in _CSV. Most members read Lokal.CurrentMail directly, so
 * Startup or LoadConfig must have set Lokal first. Address edits reach disk only through
 * SaveAdressen, which most commands follow with LoadAdressen.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;

using CommonServiceLocator;

using Prism.Events;
using Prism.Mvvm;
using Prism.Commands;
using PrismApp.Contract;
using PrismApp.Contract.Dialog;

using InfoMail.Contract;
using InfoMail.Model;
using InfoMail.Model.CSV;
using Mailer.Models;

using dorvoLin;

using Thought.vCards;

namespace mailViewModel
{
  /// <summary>
  /// Each dialog is resolved from the service locator by interface, so the view model never creates
  /// a window itself. Long-running bulk sending runs on the BackgroundWorker field.
  /// </summary>
  public class InfoMailViewModel : BindableBase, IInfoMailViewModel
	{
		#region Felder
		/// <summary>
		/// Backing fields for the command properties below. Each one stays null until its property
		/// is first read.
		/// </summary>
		private DelegateCommand _doNewConfig = null;
        private DelegateCommand _doEditDirConfig = null;
        private DelegateCommand _doEditKeyConfig = null;
        private DelegateCommand _doEditPath = null;
        private DelegateCommand _doDelKeyConfig = null;
        private DelegateCommand _doSaveConfig = null;
        private DelegateCommand _doEditMailDirs = null;
        private DelegateCommand _doRegister = null;
        private DelegateCommand _doEditProg = null;
        private DelegateCommand _doSaveOptionen = null;
        private DelegateCommand _doGetCSVDatei = null;
        private DelegateCommand _doMapCSV = null;
        private DelegateCommand _doGetImportCSV = null;
        private DelegateCommand _doAdresseNew = null;
        private DelegateCommand _doAdresseReset = null;
        private DelegateCommand _doAdresseDubletten = null;
        private DelegateCommand _doAdressenSave = null;
        private DelegateCommand _doAdresseDel = null;
        private DelegateCommand _doAdresseCopy = null;
        private DelegateCommand _doAllAdrDel = null;
        private DelegateCommand _doAdressenReset = null;
        private DelegateCommand _doTest = null;
        /// <summary>
        /// Progress counter for the test command when no addresses are loaded. It advances by 10
        /// per click and returns to 0 once it passes 99.
        /// </summary>
        private int proz = 0;
        private DelegateCommand _doHelp = null;
        private DelegateCommand _doRefresh = null;
        private DelegateCommand _doNewProjekt = null;
        private DelegateCommand _doSaveProjekt = null;
        private DelegateCommand _doUndoProjekt = null;
        private DelegateCommand _doDelProjekt = null;
        private DelegateCommand _doImportAdresse = null;
        private DelegateCommand _doImportCSV = null;
        private DelegateCommand _doImportVCard = null;
        private DelegateCommand _doEditTXT = null;
        private DelegateCommand _doEditHTML = null;
        private DelegateCommand _doPrintHTML = null;
        private DelegateCommand _btnAddAttachment;
        private DelegateCommand<string> _btnRemoveAttachment;
        private DelegateCommand _btnUploadAttachment;
        private DelegateCommand _btnRequerryAttachment;
        private DelegateCommand _doTestMail = null;
        private DelegateCommand _doSingleMail = null;
        private DelegateCommand _doAllMail = null;

        /// <summary>
        /// CSV file opened by cmdGetCSVDatei. It stays alive across cmdMapCSV and cmdGetImportCSV,
        /// and cmdGetImportCSV replaces it with a fresh instance after a successful import.
        /// </summary>
        ImportCSV _CSV = new ImportCSV();

        /// <summary>
        /// Loaded configuration. It is null until LoadConfig runs, and many members dereference it
        /// without a check.
        /// </summary>
        InfoMailConfig _lokal = null;
        /// <summary>
        /// Set by the configuration edit commands after they change the directory list.
        /// cmdEditMailDirs resets it before and after its dialog.
        /// </summary>
        bool ModiConfigItems = false;

        /// <summary>
        /// Runs the bulk send from cmdAllMail. Its IsBusy flag keeps canMail false while a run is
        /// in progress.
        /// </summary>
        private readonly System.ComponentModel.BackgroundWorker worker =
           new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// Addresses selected by cmdAllMail for the current batch run. worker_DoWork reads it from
        /// the worker thread.
        /// </summary>
        List<Adresse> workAdr = new List<Adresse>();
        /// <summary>
        /// Number of successful sends from the last batch. worker_DoWork sets it, and
        /// worker_RunWorkerCompleted puts it in the status text.
        /// </summary>
        int erfolg = 0;
        /// <summary>
        /// Last percentage shown by Gesendet. Starting at -1 makes the first call always report,
        /// even at 0%.
        /// </summary>
        int alt = -1;

        /// <summary>
        /// CSV column mappings, keyed by the file's Bezeichnung. Loaded from the mail directory in
        /// LoadConfig and saved by cmdMapCSV and Save.
        /// </summary>
        protected csvOptionen _csvImport = new csvOptionen();
        protected Templates _styles = new Templates();
        protected Projekte _projekte = new Projekte();
        protected Projekt _currentProject = new Projekt();
        /// <summary>
        /// Address list of the current project. The Adressen setter replaces this instance rather
        /// than editing it.
        /// </summary>
        ObservableCollection<Adresse> _adr = new ObservableCollection<Adresse>();
        protected StatusbarViewModel _status = new StatusbarViewModel();
        /// <summary>
        /// Selected address. It is only accepted by the CurrentAdress setter when an item with the
        /// same ID is in the list.
        /// </summary>
        Adresse _currentAdress = null;
        /// <summary>
        /// True after the address list has changed since it was last loaded or saved.
        /// </summary>
        bool _modiAdressen = false;

        /// <summary>
        /// Created in LoadConfig from the mail options once the mail directory exists. The mail
        /// commands use it without a null check.
        /// </summary>
        protected NetMailer mailer;
        /// <summary>
        /// Cached bitness label for the title. It is filled on the first read of Titel.
        /// </summary>
        string X64 = "";
        #endregion

        #region Commands

        /// <summary>
        /// Every command property follows the same lazy pattern: it creates its DelegateCommand
        /// once and returns that instance afterwards, so RaiseCanExecuteChanged on it reaches the
        /// bound control.
        /// </summary>
        public DelegateCommand DoNewConfig
        {
            get
            {
                if (_doNewConfig == null)
                    _doNewConfig = new DelegateCommand(cmdNewConfig);

                return _doNewConfig;
            }
        }

        public DelegateCommand DoEditDirConfig
        {
            get
            {
                if (_doEditDirConfig == null)
                    _doEditDirConfig = new DelegateCommand(cmdEditDirConfig, canEditConfig);

                return _doEditDirConfig;
            }
        }

        public DelegateCommand DoEditKeyConfig
        {
            get
            {
                if (_doEditKeyConfig == null)
                    _doEditKeyConfig = new DelegateCommand(cmdEditKeyConfig, canEditConfig);

                return _doEditKeyConfig;
            }
        }

        public DelegateCommand DoEditPath
        {
            get
            {
                if (_doEditPath == null)
                    _doEditPath = new DelegateCommand(cmdEditPath, canEditConfig);

                return _doEditPath;
            }
        }

        public DelegateCommand DoDelConfig
        {
            get
            {
                if (_doDelKeyConfig == null)
                    _doDelKeyConfig = new DelegateCommand(cmdDelKeyConfig, canEditConfig);

                return _doDelKeyConfig;
            }
        }

        public DelegateCommand DoSaveConfig
        {
            get
            {
                if (_doSaveConfig == null)
                    _doSaveConfig = new DelegateCommand(cmdSaveConfig, canSaveConfig);

                return _doSaveConfig;
            }
        }

        public DelegateCommand DoEditMailDirs
        {
            get
            {
                if (_doEditMailDirs == null)
                    _doEditMailDirs = new DelegateCommand(cmdEditMailDirs, canEditMailDirs);

                return _doEditMailDirs;
            }
        }

        public DelegateCommand DoRegister
        {
            get
            {
                if (_doRegister == null)
                    _doRegister = new DelegateCommand(cmdRegister);

                return _doRegister;
            }
        }

        public DelegateCommand DoEditProg
        {
            get
            {
                if (_doEditProg == null)
                    _doEditProg = new DelegateCommand(cmdEditProg);

                return _doEditProg;
            }
        }

        public DelegateCommand DoSaveOptionen
        {
            get
            {
                if (_doSaveOptionen == null)
                    _doSaveOptionen = new DelegateCommand(cmdSaveOptionen, canSaveOptionen);

                return _doSaveOptionen;
            }
        }

        public DelegateCommand DoGetCSVDatei
        {
            get
            {
                if (_doGetCSVDatei == null)
                    _doGetCSVDatei = new DelegateCommand(cmdGetCSVDatei);

                return _doGetCSVDatei;
            }
        }

        public DelegateCommand DoMapCSV
        {
            get 
            { 
                if (_doMapCSV == null)
                    _doMapCSV = new DelegateCommand(cmdMapCSV, canMapCSV);

				return _doMapCSV;
            }
        }

        public DelegateCommand DoGetImportCSV
        {
            get 
            { 
                if (_doGetImportCSV == null)
                    _doGetImportCSV = new DelegateCommand(cmdGetImportCSV, canGetImportCSV);

                return _doGetImportCSV;
            }
        }

        public DelegateCommand DoAdresseNew
		{
            get
            {
                if (_doAdresseNew == null)
                    _doAdresseNew = new DelegateCommand(cmdAdresseNew, canAdresseNew);

                return _doAdresseNew;
            }
        }

        public DelegateCommand DoAdresseReset
        {
            get
            {
                if (_doAdresseReset == null)
                    _doAdresseReset = new DelegateCommand(cmdAdresseReset, canAdresseReset);

                return _doAdresseReset;
            }
        }

		public DelegateCommand DoAdresseDubletten
		{
            get
            {
                if (_doAdresseDubletten == null)
                    _doAdresseDubletten = new DelegateCommand(cmdAdresseDubletten, canAdresseDubletten);

                return _doAdresseDubletten;
            }
		}

        public DelegateCommand DoAdressenSave
        {
            get
            {
                if (_doAdressenSave == null)
                    _doAdressenSave = new DelegateCommand(cmdAdressenSave, canAdressenSave);

                return _doAdressenSave;
            }
        }

        public DelegateCommand DoAdresseDel
        {
            get
            {
                if (_doAdresseDel == null)
                    _doAdresseDel = new DelegateCommand(cmdAdresseDel, isAdresse);

                return _doAdresseDel;
            }
        }

        public DelegateCommand DoAdresseCopy
        {
            get
            {
                if (_doAdresseCopy == null)
                    _doAdresseCopy = new DelegateCommand(cmdAdresseCopy, isAdresse);

                return _doAdresseCopy;
            }
        }

		public DelegateCommand DoAllAdrDel
		{
			get
			{
				if (_doAllAdrDel == null)
					_doAllAdrDel = new DelegateCommand(cmdAllAdrDel, canAllAdr);

				return _doAllAdrDel;
			}
		}

		public DelegateCommand DoAdressenReset
		{
			get
			{
				if (_doAdressenReset == null)
					_doAdressenReset = new DelegateCommand(cmdAdressenReset, canAllAdr);

				return _doAdressenReset;
			}
		}

		public DelegateCommand DoTest
		{
			get
			{
				if (_doTest == null)
					_doTest = new DelegateCommand(cmdTest, canTest);

				return _doTest;
			}
		}

		public DelegateCommand DoHelp
		{
			get
			{
				if (_doHelp == null)
					_doHelp = new DelegateCommand(cmdHelp, canHelp);

				return _doHelp;
			}
		}

		public DelegateCommand DoRefresh
		{
			get
			{
                if (_doRefresh == null)
                    _doRefresh = new DelegateCommand(cmdRefresh);

                return _doRefresh;
            }
        }

		public DelegateCommand DoNewProjekt
		{
			get
			{
                if (_doNewProjekt == null)
                    _doNewProjekt = new DelegateCommand(cmdNewProjekt);

                return _doNewProjekt;
            }
        }

		public DelegateCommand DoSaveProjekt
		{
			get
			{
                if (_doSaveProjekt == null)
                    _doSaveProjekt = new DelegateCommand(cmdSaveProjekt, canSaveProjekt);

                return _doSaveProjekt;
            }
        }

		public DelegateCommand DoUndoProjekt
		{
			get
			{
                if (_doUndoProjekt == null)
                    _doUndoProjekt = new DelegateCommand(cmdUndoProjekt, canUndoProjekt);

                return _doUndoProjekt;
            }
        }

		public DelegateCommand DoDelProjekt
		{
			get
			{
                if (_doDelProjekt == null)
                    _doDelProjekt = new DelegateCommand(cmdDelProjekt, hasProjekt);

                return _doDelProjekt;
            }
        }

		public DelegateCommand DoImportAdresse
		{
			get
			{
                if (_doImportAdresse == null)
                    _doImportAdresse = new DelegateCommand(cmdImportAdressen, canImportAdresse);

                return _doImportAdresse;
            }
        }

		public DelegateCommand DoImportCSV
		{
			get
			{
                if (_doImportCSV == null)
                    _doImportCSV = new DelegateCommand(cmdImportCSV, hasProjekt);

                return _doImportCSV;
            }
        }

		public DelegateCommand DoImportVCard
		{
			get
			{
                if (_doImportVCard == null)
                    _doImportVCard = new DelegateCommand(cmdImportVCard, hasProjekt);

                return _doImportVCard;
            }
        }

		public DelegateCommand DoEditTXT
		{
			get
			{
                if (_doEditTXT == null)
                    _doEditTXT = new DelegateCommand(cmdEditTXT, canEditTXT);

                return _doEditTXT;
            }
        }

		public DelegateCommand DoEditHTML
		{
			get
			{
                if (_doEditHTML == null)
                    _doEditHTML = new DelegateCommand(cmdEditHTML, canEditHTML);

                return _doEditHTML;
            }
        }

        public DelegateCommand DoPrintHTML
        {
            get
            {
                if (_doPrintHTML == null)
                    _doPrintHTML = new DelegateCommand(cmdPrintHTML, canPrintHTML);

                return _doPrintHTML;
            }
        }

		public DelegateCommand BtnAddAttachment
		{
			get
			{
				if (_btnAddAttachment == null)
					_btnAddAttachment = new DelegateCommand(cmdAddAttachment);

				return _btnAddAttachment;
			}
		}

		/// <summary>
		/// Takes the attachment's file name as its command parameter.
		/// </summary>
		public DelegateCommand<string> BtnRemoveAttachment
		{
			get
			{
				if (_btnRemoveAttachment == null)
					_btnRemoveAttachment = new DelegateCommand<string>(cmdRemoveAttachment, canRemoveAttachment);

				return _btnRemoveAttachment;
			}
		}

		public DelegateCommand BtnUploadAttachment
		{
			get
			{
				if (_btnUploadAttachment == null)
					_btnUploadAttachment = new DelegateCommand(cmdUploadAttachment);

				return _btnUploadAttachment;
			}
		}
		
		public DelegateCommand BtnRequerryAttachment
		{
			get
			{
				if (_btnRequerryAttachment == null)
					_btnRequerryAttachment = new DelegateCommand(cmdRequerryAttachment);

				return _btnRequerryAttachment;
			}
		}
		
		public DelegateCommand DoTestMail
		{
			get
			{
				if (_doTestMail == null)
					_doTestMail = new DelegateCommand(cmdTestMail, canMailTest);

				return _doTestMail;
			}
		}

		public DelegateCommand DoSingleMail
		{
			get
			{
				if (_doSingleMail == null)
					_doSingleMail = new DelegateCommand(cmdSingleMail, canSingleMail);

				return _doSingleMail;
			}
		}

		public DelegateCommand DoAllMail
		{
			get
			{
				if (_doAllMail == null)
					_doAllMail = new DelegateCommand(cmdAllMail, canMail);

				return _doAllMail;
			}
		}
        #endregion

        #region Properties
        /// <summary>
        /// Passed through from WpfUtils. cmdTestMail also uses it to choose the test recipient and
        /// to send a result report.
        /// </summary>
        public bool IsMagic
        {
            get
            {
                return WpfUtils.IsMagic;
            }
        }

		public InfoMailConfig Lokal
		{
			get { return _lokal; }
            set
            {
                SetProperty(ref _lokal, value);
            }

        }

        public csvOptionen csvImport
        {
            get { return _csvImport; }
            set
            {
                SetProperty(ref _csvImport, value);
            }

        }

        public Templates Styles
        {
            get { return _styles; }
        }

        public Projekte Projekte
        {
            get { return _projekte; }
        }

        public Projekt CurrentProject
        {
            get { return _currentProject; }
            set
            {
                SetProperty(ref _currentProject, value);
            }
        }

        /// <summary>
        /// Binding target for the address grid. Replacing it notifies both Adressen and
        /// ModiAdressen.
        /// </summary>
        public ObservableCollection<Adresse> Adressen
        {
            get { return  _adr; }
            set
            {
                // The setter copies the given items into a new collection. CollectionChanged
                // handlers attached to the previous instance therefore do not carry over to the
                // new one.
                _adr = new ObservableCollection<Adresse>(value);
                RaisePropertyChanged(nameof(Adressen));
                RaisePropertyChanged(nameof(ModiAdressen));
            }
        }

        /// <summary>
        /// The setter takes null directly. Any other value is matched against the list by ID, and a
        /// value whose ID is not in the list is silently ignored.
        /// </summary>
        public Adresse CurrentAdress
        {
			// Adresse Liste [item]
			get { return _currentAdress; }

			set
            {

                if (value == null)
                {
                    SetProperty(ref _currentAdress, value);
                    return;
                }

                // When a match is found, the given object is stored, not the list item with that
                // ID. The position display and the reset command are then refreshed.
                if (Adressen.Count > 0)
                {
                    foreach (Adresse itm in Adressen)
                    {
                        if (itm.ID == value.ID)
                        {
                            SetProperty(ref _currentAdress, value);
                            RaisePropertyChanged(nameof(AdressenStatus));
                            if (DoAdresseReset != null) DoAdresseReset.RaiseCanExecuteChanged();
                            return;
                        }
                    }
                }
                
            }
		}

        public IStatusbarViewModel StatusBar
        {
            get { return _status; }
            set
            {
                // The cast requires the assigned status bar to be the concrete StatusbarViewModel;
                // any other IStatusbarViewModel throws InvalidCastException.
                SetProperty(ref _status, (StatusbarViewModel)value);
            }
        }

        /// <summary>
        /// A pointer size of 8 bytes means the process runs as 64-bit.
        /// </summary>
        bool Is64BitAppl
        {
            get 
            {
                return (IntPtr.Size == 8);
            }
        }

        /// <summary>
        /// Window title built from version, mail directory, demo flag and bitness, with " *"
        /// appended while the project has unsaved changes.
        /// </summary>
        public string Titel
        {
            get
            {
                // A 32-bit process caches a single space here, so the length check is not repeated
                // on later reads and TrimEnd removes the space from the title.
                if (X64.Length == 0)
                {
                    if (Is64BitAppl)
                        X64 = "64Bit";
                    else
                        X64 = " ";
                }

                // Example: version 3.2 with revision 0 gives "InfoMail   V 3.2". With revision 5
                // it gives "InfoMail   V 3.2.5".
                string s = "InfoMail   V " + AktVersion.Major.ToString() + "." + AktVersion.Minor.ToString();
                if (AktVersion.Revision > 0)
                {
                    s = s + "." + AktVersion.Revision.ToString();
                }
                // The directory is shown only when both the directory and a non-empty key are set.
                // For directory C:\Mail this appends "   [C:\Mail]".
                if (Lokal?.CurrentMail?.Dir != null)
                {
                    if (Lokal?.CurrentMail?.Key?.Length > 0)
                    {
                        s = s + "   [" + Lokal?.CurrentMail?.Dir + "]";
                    }
                }

                // Unlike the checks above, this line reads Lokal.CurrentMail.Optionen without null
                // checks, so Titel may only be read once the configuration is loaded.
                if (Lokal.CurrentMail.Optionen.Demo)
                {
                    s = s + " DEMO";
                }
                s = s + "   " + X64;
                // Full example: "InfoMail   V 3.2   [C:\Mail] DEMO   64Bit *" for a modified
                // project in demo mode. canSaveProjekt looks for the star.
                return s.TrimEnd() + ((CurrentProject.IsModified) ? " *" : "");
            }
        }

        /// <summary>
        /// Position of the selected address as shown in the status area.
        /// </summary>
        public string AdressenStatus
        {

            get
            {
                if ((Adressen != null) && (CurrentAdress != null))
                {
                    // IndexOf is zero-based, hence the +1. The third of ten addresses gives
                    // "[3/10]", and a current address that is not in the list gives "[0/10]".
                    return string.Format("[{0}/{1}]", Adressen.IndexOf(CurrentAdress) + 1, Adressen.Count);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public bool ModiAdressen
        {
            get { return _modiAdressen; }
            set
            {
                SetProperty(ref _modiAdressen, value);
            }
        }


		/// <summary>
		/// The version comes from MailModel and is also the major number checked by the licence
		/// test.
		/// </summary>
		public System.Version AktVersion
		{
			get { return Mailer.Models.MailModel.InfoMailVersion; }
		}

		#endregion Properties

		#region ToString, Constructor

		public override string ToString()
		{
			return "InfoViewModel " + this.Ticks.ToLongTimeString();
		}

		protected DateTime Ticks;
		/// <summary>
		/// Only records the creation time and sets the status texts. The configuration is loaded
		/// later, by Startup.
		/// </summary>
		public InfoMailViewModel()
		{
            this.Ticks = DateTime.Now;
            this.StatusBar.InfoText = "(c) Beispiel GmbH";
            StatusBar.CurrentState = "Startup";
        }

        #endregion Constructor

        #region startup, config etc.

        /// <summary>
        /// Goes through the refresh command, which discards unsaved project changes and then calls
        /// LoadConfig.
        /// </summary>
        public void Startup()
        {
            this.DoRefresh.Execute();
        }

        /// <summary>
        /// Writes the options file into the options root only when options are modified. Any
        /// exception, including an unloaded configuration, is swallowed.
        /// </summary>
        public void Cleanup()
        {
            try
            {
                if (Lokal.CurrentMail.Optionen.IsModified)
                {
                    string pFile = Path.Combine(Lokal.CurrentMail.Optionen.Root, IM_Defines.OPTION_DATEI);
                    Lokal.CurrentMail.Optionen.Save(pFile);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Loads the configuration for Key and sets up templates, mailer, blacklist, CSV mappings
        /// and the project selection. Returns true only when the mail directory exists.
        /// </summary>
        public bool LoadConfig(string Key = "")
        {
            // With no key given, the first command-line argument after the program path is used as
            // the key.
            if (Key.Length == 0)
            {
                string[] arg = Environment.GetCommandLineArgs();
                if ((arg != null) && (arg.Length > 1))
                {
                    Key = arg[1];
                }
            }

            Lokal = InfoMailConfig.Load(Key);

            // When the configured mail directory is missing or unset, templates, mailer and
            // projects keep their previous values and false is returned.
            if (Lokal.CurrentMail.Dir != null)
            {
                // Templates
                _styles = new Templates();

                if (Directory.Exists(Lokal.CurrentMail.Dir))
                {
                    // Makes sure the folder for the current year exists under the mail directory,
                    // since projects are stored as directory/year/name.
                    string BasisDir = Path.Combine(Lokal.CurrentMail.Dir, DateTime.Now.Year.ToString());
                    IM_Util.MakePath(BasisDir);

                    // Demo mode is recomputed from the stored licence data on every load.
                    Lokal.CurrentMail.Optionen.Demo = !TestLizenz();

                    mailer = new NetMailer(Lokal.CurrentMail.Optionen);

                    #region Blacklist laden
                    // A Blacklist.txt in the mail directory is a one-time import. Its lines are
                    // added to the options' blacklist, the options are saved only when at least
                    // one address was added, and the file is then deleted.
                    string bFileName = Path.Combine(Lokal.CurrentMail.Dir, "Blacklist.txt");
                    if (IM_Extensions.IsFile(bFileName))
                    {
                        string[] blz = File.ReadAllLines(bFileName);
                        if ((blz != null) && (blz.Length > 0))
                        {
                            if (Lokal.CurrentMail.Optionen.AddAdress2BlackList(blz) > 0)
                            {
                                Lokal.CurrentMail.Optionen.Save("");
                            }
                        }

                        IM_Util.FDel(bFileName);
                    }
                    #endregion
                    // csvImport

                    string cFileName = Path.Combine(Lokal.CurrentMail.Dir, IM_Defines.CSV_DATEI);
                    // A missing or unreadable csvImport.Config gives empty import settings.
                    try
                    {
                        _csvImport = NotificationBase.Load<csvOptionen>(cFileName);
                    }
                    catch
                    {
                    }


                    // An empty template path makes Styles search the mail directory itself for
                    // templates. Otherwise the configured path is used as the template base.
                    if (Lokal.CurrentMail.Optionen.TemplatePfad.Length == 0)
                    {
                        Styles.FindTemplate(Lokal.CurrentMail.Dir);
                    }
                    else
                    {
                        Styles.BasisPfad = Lokal.CurrentMail.Optionen.TemplatePfad;
                    }

                    // The project list is rebuilt from the folders and subscribed so that
                    // selecting a project in the UI loads it through _projekte_PropertyChanged.
                    _projekte = Projekte.Create(Lokal.CurrentMail.Dir);
                    RaisePropertyChanged(nameof(Projekte));

                    _projekte.PropertyChanged += _projekte_PropertyChanged;

                    Projekte.SelectedYear = Lokal.CurrentMail.Optionen.LastJahr;

                    // Project selection order: the last used project of the last used year, else
                    // the first project listed. If that combination does not exist, the newest
                    // year's last project is used.
                    if (Lokal.CurrentMail.Optionen.LastProjekt.Length == 0)
                    {
                        if ((_projekte.Projects != null) && (_projekte.Projects.Length > 0))
                        {
                            Lokal.CurrentMail.Optionen.LastProjekt = _projekte.Projects[0];

                            Projekte.SelectedProjekt = Lokal.CurrentMail.Optionen.LastProjekt;
                        }
                    }
                    else
                    {
                        Projekte.SelectedProjekt = Lokal.CurrentMail.Optionen.LastProjekt;
                    }

                    if (!Projekte.ProjektExist())
                    {
                        Projekte.SelectedYear = Projekte.GetLastYear();
                        Projekte.SelectedProjekt = Projekte.GetLastProjekt();
                    }

                    return true;
                }
            }
            RaisePropertyChanged(nameof(Titel));
            return false;
        }

        /// <summary>
        /// Checks licence data without storing it. The result is the name string from the check,
        /// which is empty when the data are not valid.
        /// </summary>
        public string TestLizenz(string mail, string nummer, int version)
        {
            string sLizName = bellaDor.TestLizenzNr(mail, nummer, version);
            return sLizName;
        }

        /// <summary>
        /// True when the stored licence mail and number pass the check for the current major
        /// version. LoadConfig and cmdRegister use it to set the demo flag.
        /// </summary>
        public bool TestLizenz()
        {
            string sLize = bellaDor.TestLizenzNr(Lokal.CurrentMail.Optionen.LizMail, Lokal.CurrentMail.Optionen.LizNummer, AktVersion.Major);
            if (sLize.Length > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Stores name, mail and number in the options only when they pass the check. The Demo flag
        /// is returned as it is and is not recomputed here; cmdRegister does that after the dialog.
        /// </summary>
        public bool GetLizenz(string name, string mail, string nummer)
        {
            if (bellaDor.TestLizenzNr(mail, nummer, AktVersion.Major).Length > 0)
            {
                Lokal.CurrentMail.Optionen.LizMail = mail;
                Lokal.CurrentMail.Optionen.LizName = name;
                Lokal.CurrentMail.Optionen.LizNummer = nummer;
            }

            return Lokal.CurrentMail.Optionen.Demo;
        }

        /// <summary>
        /// Rebuilds the project list for a year and selects its first project, which triggers
        /// loading through the change handler. Returns false when the year has no projects.
        /// </summary>
        public bool RefreshProjekte(int Jahr)
        {
            this._projekte = Projekte.Create(Lokal.CurrentMail.Dir);
            _projekte.PropertyChanged += _projekte_PropertyChanged;

            Projekte.SelectedYear = Jahr;
            if (Projekte.Projects != null && Projekte.Projects.Length > 0)
            {
                Projekte.SelectedProjekt = Projekte.Projects[0];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reacts only to SelectedProjekt changes. The name-and-year comparison keeps the handler
        /// from reloading the project that is already open.
        /// </summary>
        private void _projekte_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedProjekt")
            {
                if ((Projekte.SelectedProjekt != null) && (Projekte.SelectedProjekt.Length > 0))
                {
                    if ((Projekte.SelectedProjekt != CurrentProject.Name) || (Projekte.SelectedYear != CurrentProject.Jahr))
                    {
                        SelectProjekt(Projekte.SelectedProjekt, Projekte.SelectedYear);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the modified options and always the CSV mappings into the mail directory. Returns
        /// true when either save reported success.
        /// </summary>
        public bool Save()
        {
            bool lfdRes = false;
            string cFileName = Path.Combine(Lokal.CurrentMail.Dir, IM_Defines.OPTION_DATEI);
            if ((Lokal.CurrentMail.Optionen != null) && (Lokal.CurrentMail.Optionen.IsModified))
            {
                lfdRes = Lokal.CurrentMail.Optionen.Save(cFileName);
            }
            if (csvImport != null)
            {
                cFileName = Path.Combine(Lokal.CurrentMail.Dir, IM_Defines.CSV_DATEI);
                if (csvImport.Save(cFileName) == true)
                {
                    lfdRes = true;
                }
            }
            return lfdRes;
        }


        /// <summary>
        /// Loads project name from year into CurrentProject together with its addresses. When name
        /// is not found, the first project of that year is taken instead.
        /// </summary>
        protected bool SelectProjekt(string name, int year)
        {
            // Contains returns the stored project name or an empty string. First gives the year's
            // first project, or empty when the year has none, in which case false is returned.
            string lfdName = Projekte.Contains(name, year);
            if (lfdName.Length == 0)
            {
                lfdName = Projekte.First(year);
            }
            if (lfdName.Length > 0)
            {
                // Project file path: mail directory, then the year, then the project folder, then
                // the project file name.
                string Projektpfad = Lokal.CurrentMail.Dir;
                Projektpfad = Path.Combine(Projektpfad, year.ToString());
                Projektpfad = Path.Combine(Projektpfad, lfdName);
                Projektpfad = Path.Combine(Projektpfad, IM_Defines.PRJ_DATEI);
                if (File.Exists(Projektpfad))
                {
                    // The new project is subscribed so that its changes update the title and the
                    // save and undo commands.
                    CurrentProject = Projekt.Load(Projektpfad);
                    if (CurrentProject != null)
                    {
                        CurrentProject.PropertyChanged += CurrentProject_PropertyChanged;

                        this.Adressen.CollectionChanged -= (s, e) =>
                        {
                            ModiAdressen = true;
                            RaisePropertyChanged(nameof(AdressenStatus));
                        };

                        // LoadAdressen replaces the collection. The handler below is attached to
                        // that new collection and marks the list as modified on any insert or
                        // removal.
                        LoadAdressen();

                        this.Adressen.CollectionChanged += (s, e) =>
                        {
                            ModiAdressen = true;
                            RaisePropertyChanged(nameof(AdressenStatus));
                        };

                        // The backing field is set directly, bypassing the setter's ID check and
                        // its notifications. An empty list leaves it null.
                        _currentAdress = this._adr.FirstOrDefault();
                        // Loading addresses may have touched the project, so the modified flag is
                        // cleared before the title is raised.
                        CurrentProject.ResetModified(false);

                        RaisePropertyChanged(nameof(Titel));

                        // Records the selection in Projekte and in the options, so that the next
                        // start reopens this project.
                        Projekte.Set(lfdName, year);
                        Lokal.CurrentMail.Optionen.LastJahr = year;
                        Lokal.CurrentMail.Optionen.LastProjekt = lfdName;
                    }
                    return (CurrentProject != null);
                }
                else
                {
                    // When the folder exists without a project file, a new Projekt is saved
                    // through its parameterless Save and false is returned.
                    var prj = new Projekt();
                    prj.Save();
                }
            }
            return false;
        }

        /// <summary>
        /// Any project property change except CurrentAdress refreshes the title star and the
        /// enabled state of save and undo.
        /// </summary>
        private void CurrentProject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (CurrentProject == null)
                return;

            if (e.PropertyName == nameof(CurrentAdress)) { return; }

            RaisePropertyChanged(nameof(Titel));

            DoSaveProjekt.RaiseCanExecuteChanged();
            DoUndoProjekt.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Creates the year and project folders, saves an empty project file, copies the chosen
        /// template's files and selects the new project. Returns false on every path.
        /// </summary>
        public bool NewProjekt(string name, int year, string template)
        {
            // IsNew gates everything, so an existing name in that year leaves the disk untouched.
            if (Projekte.IsNew(name, year))
            {   // Projektdir neu ?
                string pFile = Path.Combine(Lokal.CurrentMail.Dir, year.ToString());
                IM_Util.MakePath(pFile);

                string prjpath = Path.Combine(pFile, name);
                IM_Util.MakePath(prjpath);

                pFile = Path.Combine(prjpath, IM_Defines.PRJ_DATEI);
                Projekt newProj = new Projekt();
                newProj.Save(pFile);

                // Template files from all subfolders are copied flat into the project folder under
                // their file names.
                if (template.Length > 0)
                {   // Style setzen
                    string styleDir = Styles.GetDir(template);
                    if (Directory.Exists(styleDir))
                    {
                        string[] tmpFiles = Directory.GetFiles(styleDir, "*.*", SearchOption.AllDirectories);
                        if (tmpFiles != null)
                        {
                            foreach (string f in tmpFiles)
                            {
                                string ziel = Path.Combine(prjpath, Path.GetFileName(f));
                                IM_Util.FileKopieren(f, ziel, true, true);
                            }
                        }
                    }
                }

                // The project list is re-read only once the project file really exists. Setting
                // SelectedProjekt then loads the project through the change handler.
                if (File.Exists(pFile))
                {
                    // letztes Projekt setzen
                    Projekte.Requerry(Lokal.CurrentMail.Dir);
                    // nameof yields only the member name, so these notifications are raised on
                    // this view model under names such as "Jahre" and "SelectedYear".
                    RaisePropertyChanged(nameof(Projekte.Jahre));
                    Projekte.SelectedYear = year;
                    RaisePropertyChanged(nameof(Projekte.Projects));
                    RaisePropertyChanged(nameof(Projekte.Jahre));
                    RaisePropertyChanged(nameof(Projekte.SelectedYear));
                    Projekte.SelectedProjekt = name;
                    RaisePropertyChanged(nameof(Projekte.SelectedProjekt));
                }

            }
            return false;
        }


        #endregion startup, config etc.

        #region Cmd

        /// <summary>
        /// Yes/no question through the registered IAppQuestion dialog. Without a dialog the answer
        /// is no.
        /// </summary>
        protected bool QuestionBox(string Frage, string Caption)
        {
            // IMService Dialog verwenden
            IAppQuestion iApp = ServiceLocator.Current.GetInstance<IAppQuestion>();

            if (iApp != null)
            {
                return iApp.ShowMessage(Frage, Caption);
            }

            return false;
        }

        /// <summary>
        /// Text prompt through IGetString. Without a dialog the default text comes back unchanged,
        /// which the callers treat as "nothing changed".
        /// </summary>
        protected string GetString(string text, string standard, string caption = "")
        {
            // IMService Dialog verwenden
            IGetString iApp = ServiceLocator.Current.GetInstance<IGetString>();

            if (iApp != null)
            {
                return iApp.ShowDialog(text, standard, caption);
            }

            return standard;
        }

        /// <summary>
        /// File chooser through IOpenFile. An empty string means no file, and callers check its
        /// length.
        /// </summary>
        protected string OpenFileBox(string titel, string file, string filter)
        {
            IOpenFile iApp = ServiceLocator.Current.GetInstance<IOpenFile>();

            if (iApp != null)
            {
                return iApp.ShowDialog(titel, file, filter);
            }

            return "";
        }

        /// <summary>
        /// Folder chooser through IOpenFolder, starting at start. An empty string means no folder.
        /// </summary>
        protected string OpenFolderBox(string titel, string text, string start)
        {
            IOpenFolder iApp = ServiceLocator.Current.GetInstance<IOpenFolder>();

            if (iApp != null)
            {
                return iApp.ShowDialog(titel, text, start);
            }

            return "";
        }

        /// <summary>
        /// Adds a new mail directory entry for a chosen folder and makes it the active one.
        /// </summary>
        private void cmdNewConfig()
		{
            string neu = OpenFolderBox("InfoMailverzeichnis", "", @"C:\");            
            if (neu?.Length > 0)
            {
                // NewMailRoot receives the new folder and the current mail directory.
                MailOptionen.NewMailRoot(neu, Lokal.CurrentMail.Dir);

                // neuer Key ?
                string key = "Neu";
                // The key starts as "Neu". When an entry already has that key, the current seconds
                // are appended, for example "Neu" becomes "Neu37".
                foreach (InfoMailDirItem i in Lokal.DirItems)
                {
                    if (i.Key == key)
                    {
                        key += DateTime.Now.Second;
                    }
                }

                InfoMailDirItem item = new InfoMailDirItem { Key = key, Dir = neu };


                // The list passes through null before being reassigned, so Lokal.DirItems is set
                // again even though the instance stays the same.
                List<InfoMailDirItem> lst = Lokal.DirItems;
                Lokal.DirItems = null;
                lst.Add(item);
                Lokal.DirItems = lst;
                Lokal.AktMail = item;
                ModiConfigItems = true;
            }
        }

        /// <summary>
        /// Directory edits need at least one configured entry and a current mail entry.
        /// </summary>
        private bool canEditConfig()
        {
            if (Lokal.DirItems.Count > 0 && Lokal.CurrentMail != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Changes the folder of the active entry and writes the entry back into a rebuilt
        /// directory list.
        /// </summary>
        private void cmdEditDirConfig()
        {
            string Old = Lokal.AktMail.Dir;
			string neu = OpenFolderBox("InfoMailverzeichnis", "Bitte ändern sie das Mailverzeichnis", Old);
			if (neu?.Length > 0)
            {
                // Paths are compared case-insensitively, so choosing the same folder in different
                // case changes nothing.
                if (neu.ToUpper() != Lokal.AktMail.Dir.ToUpper())
                {
                    MailOptionen.NewMailRoot(neu, Lokal.CurrentMail.Dir);

                    Lokal.AktMail.Dir = neu;

                    // The entry whose key matches the active one, case-insensitively, is replaced
                    // by Lokal.AktMail, and all other entries are kept in order.
                    var lst1 = new List<InfoMailDirItem>();
                    foreach (InfoMailDirItem itm in Lokal.DirItems)
                    {
                        if (itm.Key.ToUpper() == Lokal.AktMail.Key.ToUpper())
                        {
                            lst1.Add(Lokal.AktMail);
                        }
                        else
                        {
                            lst1.Add(itm);
                        }
                    }

                    Lokal.DirItems = null;
                    Lokal.DirItems = lst1;

                    ModiConfigItems = true;
                }
            }
        }

        /// <summary>
        /// Renames the key of the active entry. The entry's position in DirItems is taken before
        /// the prompt and used to find it again afterwards.
        /// </summary>
        private void cmdEditKeyConfig()
        {
            int actIndex = Lokal.DirItems.IndexOf(Lokal.AktMail);

			string neu = GetString("Bitte geben Sie den Key ein", Lokal.AktMail.Key, "InfoMailverzeichnis");
			// The comparison ignores case, so changing only the case of a key is not applied.
			if (neu.ToUpper() != Lokal.AktMail.Key.ToUpper())
            {
                List<InfoMailDirItem> lst = new List<InfoMailDirItem>();
                for(int i =0; i<Lokal.DirItems.Count; i++)
                {
                    if (i == actIndex)
                    {
                        Lokal.AktMail.Key= neu;
                        lst.Add(Lokal.AktMail);
                    }
                    else
                    {
                        lst.Add(Lokal.DirItems[i]);
                    }
                }

                Lokal.DirItems = null;
                Lokal.DirItems = lst;

                // After the list is reassigned, AktMail is pointed at the entry at the saved
                // position.
                Lokal.AktMail = Lokal.DirItems[actIndex];

                ModiConfigItems = true;
            }
        }

        /// <summary>
        /// Lets the path of the active entry be typed directly. The folder is created before it is
        /// used.
        /// </summary>
        private void cmdEditPath()
        {
            int actIndex = Lokal.DirItems.IndexOf(Lokal.AktMail);
			string neu = GetString("Bitte verändern sie den Pfad direkt", Lokal.AktMail.Dir, "InfoMailverzeichnis");
			if (neu.ToUpper() != Lokal.AktMail.Dir.ToUpper())
			{
				// The entry is changed only when the folder exists after MakePath. A path that
				// cannot be created leaves the configuration unchanged.
				IM_Util.MakePath(neu);

				if (Directory.Exists(neu))
				{
					MailOptionen.NewMailRoot(neu, Lokal.CurrentMail.Dir);
					Lokal.AktMail.Dir = neu;

					Lokal.DirItems[actIndex].Dir = neu;

					List<InfoMailDirItem> lst = Lokal.DirItems;
					Lokal.DirItems = null;
					Lokal.DirItems = lst;

					Lokal.AktMail = Lokal.DirItems[actIndex];

			        ModiConfigItems = true;
				}
			}
        }

        /// <summary>
        /// Deletes the active entry after confirmation. Every entry whose key matches
        /// case-insensitively is removed.
        /// </summary>
        private void cmdDelKeyConfig()
        {
            string del = Lokal.AktMail.Key;
			if (QuestionBox("Wollen Sie das Verzeichnis: [" + del + "] löschen ?", "Konfigurationseinträge Löschen"))
			{
				List<InfoMailDirItem> lst = new List<InfoMailDirItem>();
				foreach (InfoMailDirItem itm in Lokal.DirItems)
				{
					if (itm.Key.ToUpper() != del.ToUpper())
					{
						lst.Add(itm);
					}
				}

				Lokal.DirItems = null;
				Lokal.DirItems = lst;

				// When the current mail entry was removed and entries remain, the first remaining
				// entry becomes current. With none left, the current entry stays as it was.
				if (Lokal.DirItems.Count > 0 && !Lokal.DirItems.Contains(Lokal.CurrentMail))
				{
					Lokal.SetCurrentMail(Lokal.DirItems[0].Key);
				}

                ModiConfigItems = true;
            }
        }

        /// <summary>
        /// ModiConfigItems takes the result of Lokal.Save.
        /// </summary>
        private void cmdSaveConfig()
        {
            StatusBar.InfoText = "Konfiguration wird gespeichert";

            ModiConfigItems = Lokal.Save();
        }

        private bool canSaveConfig()
        {
            return true;
        }

        /// <summary>
        /// Shows the directory dialog with this view model as its context, then puts back the
        /// DirItems list reference taken before the dialog opened.
        /// </summary>
        private void cmdEditMailDirs()
        {
            var backupLst = Lokal.DirItems;
            ModiConfigItems = false;
            IConfigDirDialog iApp = ServiceLocator.Current.GetInstance<IConfigDirDialog>();
            if (iApp != null)
            {
                iApp.ShowDialog(this);
            }
            ModiConfigItems = false;
            // A list assigned during the dialog, as the edit commands do, is replaced here by the
            // earlier list reference.
            Lokal.DirItems = backupLst;
        }

        private bool canEditMailDirs()
        {
            return true;
        }

        /// <summary>
        /// After the registration dialog confirms, the options and CSV mappings are saved and demo
        /// mode is recomputed from the stored licence data.
        /// </summary>
        private void cmdRegister()
		{
			// IMService Dialog verwenden
			IRegistrierDialog iApp = ServiceLocator.Current.GetInstance<IRegistrierDialog>();

			if (iApp != null)
			{
				if (iApp.ShowDialog(this) == true)
				{
					if (Save() == true)
					{
						StatusBar.InfoText = "Konfigdatei gespeichert";
					}
					else
					{
						StatusBar.InfoText = "Konfigdatei nicht gespeichert";
					}

					Lokal.CurrentMail.Optionen.Demo = (this.TestLizenz() == false);

					RaisePropertyChanged(nameof(Titel));
				}
			}
		}

        /// <summary>
        /// Shows the program settings dialog with this view model as its context.
        /// </summary>
        private void cmdEditProg()
        {
			// IMService Dialog verwenden
			IProgrammDialog iApp = ServiceLocator.Current.GetInstance<IProgrammDialog>();

			if (iApp != null)
			{

				iApp.ShowDialog(this);
			}

		}

        /// <summary>
        /// An empty path is passed to the options' Save.
        /// </summary>
        private void cmdSaveOptionen()
        {
            this.Lokal.CurrentMail.Optionen.Save("");
        }

        /// <summary>
        /// Enabled only while a project is open and the options carry unsaved changes.
        /// </summary>
        private bool canSaveOptionen()
        {
            return (CurrentProject != null && this.Lokal.CurrentMail.Optionen.IsModified == true);
        }

        /// <summary>
        /// Opens a CSV file for import, shows its first rows and starts the column mapping when the
        /// file's layout is unknown.
        /// </summary>
        private void cmdGetCSVDatei()
        {
            // The previous import state is cleared first, so a cancelled or failed open leaves no
            // stale file or row count behind.
            csvImport.AktImportFile = "";
            csvImport.Count = 0;

            // The dialog starts at the last imported file. Without a dialog that file is opened
            // directly.
            string dateiName = this.csvImport.LastImportFile;

            // IMService Dialog verwenden
            IOpenFile iApp = ServiceLocator.Current.GetInstance<IOpenFile>();

            if (iApp != null)
            {

                dateiName = iApp.ShowDialog("Suche nach CSV-Adressen", dateiName, "csv");
            }

            if (dateiName.Length > 0)
            {
                // On success the preview rows and the row count are stored for display, and the
                // commands below are re-evaluated.
                if (_CSV.Open(dateiName) == true)
                {
                    this.csvImport.AktImportFile = dateiName;
                    this.csvImport.Count = _CSV.Count;
                    this.csvImport.Zeilen = _CSV.GetTopRows();

                    // A file with header fields whose Bezeichnung has no stored mapping opens the
                    // mapping dialog at once. Files without fields are imported as plain mail
                    // lists.
                    if (_CSV.Felder.Count > 0)
                    {
                        int ixFields = this.csvImport.IndexOf(_CSV.Bezeichnung);
                        if (ixFields < 0)
                        {
                            cmdMapCSV();
                        }
                    }
                }
                else
                {
                    this.csvImport.Zeilen = "";
                }
                // Both import and mapping depend on _CSV, so they are re-evaluated after every
                // open, whether it succeeded or not.
                DoGetImportCSV.RaiseCanExecuteChanged();
                DoMapCSV.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Edits the column mapping for the open CSV file and saves all mappings.
        /// </summary>
        private void cmdMapCSV()
        {
            // IMService Dialog verwenden
            IColumnMappingDialog iApp = ServiceLocator.Current.GetInstance<IColumnMappingDialog>();

            if (iApp != null)
            {
                csvMapping newMap = new csvMapping();
                
                
                // Mappings are found by the file's Bezeichnung. An existing mapping is edited, and
                // it is filled with defaults when it is still empty.
                int ixFields = this.csvImport.IndexOf(_CSV.Bezeichnung);
                if (ixFields >= 0)
                {
                    newMap = this.csvImport.ConfigImports[ixFields];  
                    if (newMap.Empty)
                    {
                        newMap.Default();
                    }
                }
                else
                {
                    // A new mapping is seeded with the file's field names, separator and
                    // Bezeichnung before defaults are applied.
                    newMap.FelderNamen = _CSV.Felder;
                    newMap.Separator = _CSV.Separator;
                    newMap.Bezeichnung = _CSV.Bezeichnung;
                    newMap.Default();
                }



                // A null result means the dialog was cancelled, and nothing is stored.
                var lst1 = iApp.ShowDialog(newMap);
                if (lst1 != null)
                {
                    if (ixFields >= 0)
                    {
                        this.csvImport.ConfigImports[ixFields] = lst1;
                    }
                    else
                    {
                        this.csvImport.ConfigImports.Add(lst1);
                    }

                    this.csvImport.LastImportFile = this.csvImport.AktImportFile;

                    // The mappings are written to the options root with the same file name that
                    // LoadConfig reads from the mail directory.
                    string pFile = Path.Combine(Lokal.CurrentMail.Optionen.Root, IM_Defines.CSV_DATEI);
                    this.csvImport.Save(pFile);

                    DoGetImportCSV.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Mapping needs an open file with data rows and header fields.
        /// </summary>
        private bool canMapCSV()
        {
            if (_CSV.Count > 0 && _CSV.Felder.Count > 0)
            { 
                return true;
            }
            return false;
        }

        /// <summary>
        /// Imports the open CSV file, through its mapping when it has header fields or as a plain
        /// mail list otherwise. The import state is reset after a run that returned a count.
        /// </summary>
        private void cmdGetImportCSV()
        {
            int anz = 0;

            if (_CSV.Felder.Count > 0)
            {
                anz = ImportAdressenCSV();
            }
            else
            {
                anz = ImportEMailListe();
            }
            // A negative count means no data or no mapping were found. The import state is then
            // kept, so the user can retry.
            if (anz >= 0)
            {
                if (anz == 0)
                {
                    StatusBar.InfoText = "Keine Adressen eingelesen";
                }
                else
                {
                    StatusBar.InfoText = anz.ToString() + " Adressen eingelesen";
                }
                // The file just imported becomes the starting point for the next file dialog.
                this.csvImport.LastImportFile = this.csvImport.AktImportFile;
                this.csvImport.AktImportFile = "";
                this.csvImport.Count = 0;

                // Vorgang zurücksetzen
                this._CSV = new ImportCSV();

                DoGetImportCSV.RaiseCanExecuteChanged();
                DoMapCSV.RaiseCanExecuteChanged();
                DoAdresseDubletten.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Import is possible for a file with rows: either without header fields, or with fields, a
        /// non-empty Bezeichnung and a stored mapping.
        /// </summary>
        private bool canGetImportCSV()
        {
            if (_CSV.Count > 0)
            {
                if (_CSV.Felder.Count > 0)
                {
                    if (_CSV.Bezeichnung.Length > 0)
                    {
                        int ixFields = this.csvImport.IndexOf(_CSV.Bezeichnung);
                        if (ixFields >= 0)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds one address per row from the first column. Returns -1 when the file has no data,
        /// otherwise the number of addresses added.
        /// </summary>
        internal int ImportEMailListe()
        {
            int anz = -1;

            if (_CSV.Data != null)
            {
                anz = 0;

                for (int i = 0; i < _CSV.Data.Rows.Count; i++)
                {
                    var adr = new Adresse();
                    adr.ID = IM_Util.NewGuid();

                    adr.EMAIL = _CSV.Data.Rows[i][0].ToString();

                    if (adr.EMAIL.Length > 0)
                    {
                        if (IM_Util.MailTest(adr.EMAIL) == true)
                        {
                            // New addresses are appended to the live collection and not saved
                            // here. The caller or a later save writes them.
                            if (Adressen.HasMail(adr.EMAIL) == false)
                            {
                                Adressen.Add(adr);
                                anz++;
                            }
                        }
                    }
                }
            }

            return anz;
        }

        /// <summary>
        /// Adds addresses from a CSV file through its stored column mapping. Returns -1 when there
        /// is no data or no mapping.
        /// </summary>
        internal int ImportAdressenCSV()
        {
            int anz = -1;

            // Find returns the mapping for the file's Bezeichnung, or null when none is stored.
            var importMapping = this.csvImport.Find(_CSV.Bezeichnung);

            if (_CSV.Data != null && importMapping != null)
            {
                anz = 0;
                for (int i = 0; i < _CSV.Data.Rows.Count; i++)
                {
                    var adr = new Adresse();
                    adr.ID = IM_Util.NewGuid();
                    // Each mapping field holds a column name. An empty name leaves that address
                    // field unset, and the row is skipped when no valid mail address results.
                    if (importMapping.Firma.Length > 0)     { adr.FIRMA = _CSV.Data.Rows[i][importMapping.Firma].ToString(); }
                    if (importMapping.Anrede.Length > 0)    { adr.ANREDE = _CSV.Data.Rows[i][importMapping.Anrede].ToString(); }
                    if (importMapping.Vorname.Length > 0)   { adr.VORNAME = _CSV.Data.Rows[i][importMapping.Vorname].ToString(); }
                    if (importMapping.Name.Length > 0)      { adr.NAME = _CSV.Data.Rows[i][importMapping.Name].ToString(); }
                    if (importMapping.EMail.Length > 0)     { adr.EMAIL = _CSV.Data.Rows[i][importMapping.EMail].ToString(); }

                    if (adr.EMAIL?.Length > 0)
                    {
                        if (IM_Util.MailTest(adr.EMAIL) == true)
                        {
                            if (Adressen.HasMail(adr.EMAIL) == false)
                            {
                                Adressen.Add(adr);
                                anz++;
                            }

                        }
                    }
                }
            }

            return anz;
        }

		/// <summary>
		/// Inserts a placeholder address named "[Neu]" with an empty mail address at the top of the
		/// list. It is not saved here.
		/// </summary>
		private void cmdAdresseNew()
        {
			var item = new Adresse();

			item.NAME = "[Neu]";
            item.EMAIL = "";
                       
            // Inserting at index 0 shows the new entry at the top of the list.
            Adressen.Insert(0, item);
            
            DoAdressenSave.RaiseCanExecuteChanged();

        }

        private bool canAdresseNew()
        {
            if (CurrentProject != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the send status of the selected address so that the batch send picks it up again,
        /// then saves and reloads the list.
        /// </summary>
        private void cmdAdresseReset()
        {
            int pos = Adressen.IndexOf(CurrentAdress);
            if (pos >= 0)
            {
                Adressen[pos].MAIL_STATUS = "";
            }
            // Reloading rebuilds the list from the file and makes the first address current again.
            SaveAdressen();
            LoadAdressen();
            
            DoAdressenSave.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Enabled only when the selected address has a non-empty send status.
        /// </summary>
        private bool canAdresseReset()
        {
            if (CurrentProject != null && Adressen.Count > 0)
            {
                if (CurrentAdress != null)
                {
                    if ((CurrentAdress.MAIL_STATUS?.Length) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the list with the result of DeleteDublette, saves it and reports the count read
        /// back from the file.
        /// </summary>
        private void cmdAdresseDubletten()
        {
            Adressen = new ObservableCollection<Adresse>(Adressen.DeleteDublette() );

            SaveAdressen();

			int anz = LoadAdressen();

			if (anz > 0)
			{
				this.StatusBar.InfoText = anz.ToString() + "  Adressen gespeichert";
			}
			else
			{
				this.StatusBar.InfoText = "Keine Adressen gespeichert";
			}
		}

		/// <summary>
		/// Enabled when the list has duplicates according to HasDublette.
		/// </summary>
		private bool canAdresseDubletten()
		{
			if (CurrentProject != null)
			{
				if (Adressen.Count >0 && Adressen.HasDublette())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Writes the list and reads it back. The status reports the reloaded count, so an address
		/// that was not written is not counted.
		/// </summary>
		private void cmdAdressenSave()
        {
			SaveAdressen();

			int anz = LoadAdressen();

			if (anz > 0)
			{
                this.StatusBar.InfoText = anz.ToString() + "  Adressen gespeichert";
			}
			else
			{
                this.StatusBar.InfoText = "Keine Adressen gespeichert";
			}

            DoAdresseDubletten.RaiseCanExecuteChanged();
            DoAdressenSave.RaiseCanExecuteChanged();
            
        }

        /// <summary>
        /// Saving is offered only for a non-empty list.
        /// </summary>
        private bool canAdressenSave()
        {
            if (CurrentProject != null)
            {
                if (Adressen.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the selected address from the list only. The removal reaches disk with the next
        /// save.
        /// </summary>
        private void cmdAdresseDel()
        {
			string s =CurrentAdress.NAME;

			Adressen.Remove(CurrentAdress);

			this.StatusBar.InfoText = "Adresse " + s + " wurden gelöscht";

            DoAdresseDubletten.RaiseCanExecuteChanged();
            DoAdressenSave.RaiseCanExecuteChanged();

        }

        /// <summary>
        /// Shared check for delete and copy: a project is open and an address is selected.
        /// </summary>
        private bool isAdresse()
        {
            if (CurrentProject != null && CurrentAdress != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Inserts a copy of the selected address directly after it. The copy is made by Adresse's
        /// copy constructor.
        /// </summary>
        private void cmdAdresseCopy()
        {
			string s = CurrentAdress.NAME;

			Adresse item = new Adresse(CurrentAdress);

			int pos = Adressen.IndexOf(CurrentAdress);

			// Example: the original at index 2 gives a copy at index 3, and the following
			// addresses move down by one.
			Adressen.Insert(pos +1, item);

            this.StatusBar.InfoText = "Adresse " + s + " wurden kopiert";

        }

		/// <summary>
		/// After confirmation, replaces the list with an empty one and saves it, which empties the
		/// project's address file.
		/// </summary>
		private void cmdAllAdrDel()
		{
			if (QuestionBox("Wollen Sie alle Adressen löschen?", "Adressen löschen"))
			{
				Adressen = new ObservableCollection<Adresse>();

				SaveAdressen();

				if (Adressen.Count == 0)
				{
					this.StatusBar.InfoText = "Es wurden alle Adressen gelöscht";
				}
				else
				{
					this.StatusBar.InfoText = "Es konnten nicht alle Adressen gelöscht werden";
				}
            
                DoAdresseDubletten.RaiseCanExecuteChanged();
                DoAdressenSave.RaiseCanExecuteChanged();
            }

		}

		/// <summary>
		/// Shared check for deleting and resetting all addresses: a project is open and the list is
		/// not empty.
		/// </summary>
		private bool canAllAdr()
		{
			if (CurrentProject != null && Adressen.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clears the project's mail log and the send status of every address, so that a following
		/// batch send goes to everyone again.
		/// </summary>
		private void cmdAdressenReset()
		{
            // Log
            IM_Util.ClearLog(CurrentProject.ProjektPfad);

			if (Adressen.Count > 0)
			{
				foreach (Adresse obj in Adressen)
				{
					obj.MAIL_STATUS = "";
				}


                SaveAdressen();

				int anz = LoadAdressen();

				if (anz > 0)
				{
					this.StatusBar.InfoText = anz.ToString() + "  Adressen zurückgesetzt";
				}
				else
				{
					this.StatusBar.InfoText = "! Keine Adressen zurückgesetzt";
				}
			}
		}

		/// <summary>
		/// Exercises the status bar. With addresses it steps through them all; without addresses
		/// each call advances a percentage bar.
		/// </summary>
		private void cmdTest()
		{
			if (Adressen.Count > 0)
            {
                this.StatusBar.IsProgressVisible = true;
                this.StatusBar.ProgressMinimum = 0.0;
                this.StatusBar.ProgressMaximum = this.Adressen.Count;
                this.StatusBar.ProgressValue = 0;

                // Each step pumps the UI with DoEvents and waits 100 ms, so 50 addresses keep the
                // UI thread busy for about five seconds.
                for (int i = 0; i < this.Adressen.Count; i++)
				{
					this.StatusBar.InfoText = string.Format("XXX  {0}/{1} = {2}", i + 1, this.Adressen.Count, this.Adressen[i].NAME);
					this.StatusBar.ProgressValue = i;

                    WpfUtils.DoEvents();
                    Thread.Sleep(100);
                }

                this.StatusBar.IsProgressVisible = false;
			}
			else
			{
				// The bar is shown on the first click. Ten clicks give 10, 20, up to 100, and at
				// 100 the bar is hidden and the counter returns to 0.
				if (proz == 0)
				{
					this.StatusBar.IsProgressVisible = true;
					this.StatusBar.ProgressMinimum = 0.0;
					this.StatusBar.ProgressMaximum = 100;
					this.StatusBar.ProgressValue = 0;
				}
				proz += 10;
				this.StatusBar.InfoText = string.Format("{0}% {1}", proz, DateTime.Now.ToLongTimeString());
				this.StatusBar.ProgressValue = proz;
			
				if (proz > 99)
				{
					this.StatusBar.IsProgressVisible = false;
					proz = 0;
				}
			}
		}

		private bool canTest()
		{
			return true;
		}

		/// <summary>
		/// Opens the help page through the shell, which uses the system's default handler for the
		/// address.
		/// </summary>
		private void cmdHelp()
		{
			string s = "http://infomail.example/webhelp/index.html";
			Process.Start(s);

			this.StatusBar.InfoText = "Hilfe " + s + " aufrufen";
		}

		private bool canHelp()
		{
			return true;
		}

		/// <summary>
		/// Unsaved project changes are dropped by reloading the project before the configuration is
		/// read again.
		/// </summary>
		private void cmdRefresh()
		{
			if (CurrentProject != null && CurrentProject.IsModified == true)
			{
				cmdUndoProjekt();
			}

			LoadConfig();
		}
        #endregion

        #region Projekt-Cmd
        /// <summary>
        /// Shows the new-project dialog with this view model as its context.
        /// </summary>
        private void cmdNewProjekt()
		{
            // InfoMailService verwenden
            INewProjectDialog iApp = ServiceLocator.Current.GetInstance<INewProjectDialog>();
            if (iApp != null)
            {
                iApp.ShowDialog(this);
            }
        }

        /// <summary>
        /// Saves the project and refreshes the title, which removes the star, and the save
        /// command's enabled state.
        /// </summary>
        private void cmdSaveProjekt()
        {
            CurrentProject.Save();
			
			RaisePropertyChanged(nameof(Titel));
			
			DoSaveProjekt.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Uses the title's trailing star as the modified test, so this mirrors
        /// CurrentProject.IsModified through Titel.
        /// </summary>
        private bool canSaveProjekt()
        {
            if (CurrentProject != null)
            {
                if (Titel.Contains("*") == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Discards in-memory project changes by re-reading the project list and reloading the same
        /// project and year from disk.
        /// </summary>
        private void cmdUndoProjekt()
        {
            string prjName = CurrentProject.Name;
            int prjJahr = CurrentProject.Jahr;

            // Name and year are taken before the re-read, because SelectProjekt replaces
            // CurrentProject.
            _projekte.Requerry(Lokal.CurrentMail.Dir);
            _projekte.SelectedYear = prjJahr;

            RaisePropertyChanged(nameof(Titel));

            SelectProjekt(prjName, prjJahr);

            DoSaveProjekt.RaiseCanExecuteChanged();
            DoUndoProjekt.RaiseCanExecuteChanged();
        }

        private bool canUndoProjekt()
        {
            if (CurrentProject != null)
            {
                if (CurrentProject.IsModified == true)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes the current project's folder after confirmation, then selects another project.
        /// </summary>
        private void cmdDelProjekt()
		{
			string s = "Wollen Sie das Projekt:\n["
				+ CurrentProject.Jahr.ToString() + @"\" + CurrentProject.Name
				+ "]\nlöschen ?";

			if (QuestionBox(s, "Projekt löschen"))
			{
                int jahr = CurrentProject.Jahr;
				string name = "?????";

				string pathDel = CurrentProject.ProjektPfad;
				// The folder is deleted recursively with all files, including addresses and
				// attachments.
				System.IO.Directory.Delete(pathDel, true);

				// letztes Projekt setzen
				Projekte.Requerry(this.Lokal.CurrentMail.Dir);

                // Jahre und Projekte bekannt machen
                RaisePropertyChanged(nameof(Projekte.Jahre));                RaisePropertyChanged(nameof(Projekte.Projects));
				RaisePropertyChanged(nameof(Projekte.Jahre));				RaisePropertyChanged(nameof(Projekte.SelectedYear));                RaisePropertyChanged(nameof(Projekte.SelectedProjekt));
				
                // Letztes Projekt setzen
				// When this name matches no project of the year, SelectProjekt takes the year's
				// first remaining project. With none left in that year, the last year's last
				// project is loaded, as in LoadConfig.
				if (!this.SelectProjekt(name, jahr))
				{
					Projekte.SelectedYear = Projekte.GetLastYear();
					Projekte.SelectedProjekt = Projekte.GetLastProjekt();
				}
			}
        }


        /// <summary>
        /// Shared check for commands that need an open project.
        /// </summary>
        private bool hasProjekt()
        {
            return (CurrentProject != null);
        }

        /// <summary>
        /// Runs the configured external import program on the project folder, waits for it to exit
        /// and then reloads the address list from disk.
        /// </summary>
        private void cmdImportAdressen()
        {
            // The program receives "InfoMail=<project folder>", quoted so that a folder with
            // spaces stays one argument, plus the configured extra argument, and runs with its own
            // folder as working directory.
            string param = "InfoMail=\"" + CurrentProject.ProjektPfad + "\"";

            if (Lokal.Argument.Length > 0)
            {
                param += " " + Lokal.Argument;
            }

            string Directory = System.IO.Path.GetDirectoryName(Lokal.ImportProg);

            // The working directory is the folder of the program file, and the program's exit code
            // is not used.
            StartApplication(Lokal.ImportProg, param, Directory, true);

			LoadAdressen();

            StatusBar.CurrentState = "[" + Adressen.Count.ToString() + "]";
        }

        /// <summary>
        /// Enabled when an import program is configured, a project is open and the program file
        /// exists.
        /// </summary>
        private bool canImportAdresse()
        {
            if (Lokal.ImportProg.Length > 0)
            {
                if (CurrentProject != null)
                {
                    return File.Exists(Lokal.ImportProg);
                }
            }
            return false;
        }

        /// <summary>
        /// Starts a program through the shell and optionally waits for it. Returns its exit code,
        /// or 0 when that cannot be read.
        /// </summary>
        private Int32 StartApplication(string exeFileName, string arguments, string working, bool waitForExit)
        {
            int iExitCode = 0;
            ProcessStartInfo oProcessStartInfo = new System.Diagnostics.ProcessStartInfo(exeFileName);
            if (arguments != "")
            {
                oProcessStartInfo.Arguments = arguments;
            }
            // With shell execute, Process.Start may return null. The resulting failure in the try
            // block, and reading ExitCode of a process that is still running, both end in 0.
            oProcessStartInfo.UseShellExecute = true;
            if (working != "")
            {
                oProcessStartInfo.WorkingDirectory = working;
            }
            Process oProcess = Process.Start(oProcessStartInfo);
            try
            {
                if (waitForExit == true)
                {
                    oProcess.WaitForExit();
                }
                iExitCode = oProcess.ExitCode;
            }
            catch 
            {
                iExitCode = 0;
            }
            finally
            {
                oProcess?.Dispose();
            }
            return iExitCode;
        }


        /// <summary>
        /// Shows the CSV import dialog and saves the address list afterwards, whatever the dialog
        /// returned.
        /// </summary>
        private void cmdImportCSV()
		{
			// IMService Dialog verwenden
			IImportCSVDialog iApp = ServiceLocator.Current.GetInstance<IImportCSVDialog>();

			if (iApp != null)
			{

				if (iApp.ShowDialog(this) == true)
					SaveAdressen();
				else
					SaveAdressen();
			}
		}

		/// <summary>
		/// Imports a chosen vCard file and saves the list only when at least one card was accepted.
		/// </summary>
		private void cmdImportVCard()
		{
			string dateiName = OpenFileBox("Suche nach Adressen", "", "vCard");
			if (dateiName.Length > 0)
			{
				int anz = ImportAdressenVCard(dateiName);
				if (anz > 0)
					SaveAdressen();

			}

		}

        #endregion

        /// <summary>
        /// Opens the project's text file in the configured text editor.
        /// </summary>
        private void cmdEditTXT()
		{
			try
			{
				// Failures to start the editor are ignored. The file is quoted so that a path with
				// spaces stays one argument.
				ProcessStartInfo start = new ProcessStartInfo(Lokal.TextEditor, "\"" + CurrentProject.DateiTXT + "\"");
				Process.Start(start);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Needs a configured text editor and a text file name in the project.
		/// </summary>
		private bool canEditTXT()
		{
			if (CurrentProject != null)
			{
				if (Lokal.TextEditor.Length > 0 && CurrentProject.DateiTXT.Length > 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Opens the project's HTML file in the configured HTML editor.
		/// </summary>
		private void cmdEditHTML()
		{
			try
			{
				// As for the text editor: failures to start are ignored, the file is quoted.
				ProcessStartInfo start = new ProcessStartInfo(Lokal.HtmlEditor, "\"" + CurrentProject.DateiHTML + "\"");
				Process.Start(start);
			}
			catch
			{
			}
		}

        private void cmdPrintHTML()
        {
        }

        /// <summary>
        /// Needs a configured HTML editor and an HTML file name in the project.
        /// </summary>
        private bool canEditHTML()
		{
			if (CurrentProject != null)
			{
				if (Lokal.HtmlEditor.Length > 0 && CurrentProject.DateiHTML.Length > 0)
				{
					return true;
				}
			}
			return false;
		}

        private bool canPrintHTML()
        {
            return false;
        }

		#region Attachment

		/// <summary>
		/// Adds a chosen file to the project's attachments and reports in the status bar when
		/// AddAnhang returns false.
		/// </summary>
		private void cmdAddAttachment()
		{
			// The filter alternates display text and pattern, separated by vertical bars. The last
			// pair allows any file.
			string strFilter = "PDF (*.pdf)|*.pdf|ZIP (*.zip)|*.zip|Word (*.doc)|*.doc|Excel (*.xls)|*.xls|JPG (*.jpg)|*.jpg|PNG (*.png)|*.png|Alles (*.*)|*.*";
			string dateiName = OpenFileBox("Anhänge", "", strFilter);
			if (dateiName.Length > 0)
			{
				if (CurrentProject.AddAnhang(dateiName) == false)
				{
					this.StatusBar.InfoText = "Konnte Datei " + dateiName + " nicht einfügen";
				}
			}
		}


        /// <summary>
        /// A null or empty file name is ignored. Otherwise the attachment with that name is removed
        /// from the project.
        /// </summary>
        private void cmdRemoveAttachment(string arg)
        {
            string n = "";

            if (arg != null)
            {
                n = arg;
            }

            if (n.Length > 0)
            {
                CurrentProject.RemoveAnhang(n);
            }
        }

        /// <summary>
        /// The parameter is not examined. The command is enabled whenever the project lists any
        /// attachment file.
        /// </summary>
        private bool canRemoveAttachment(string arg)
        {
            if (CurrentProject.Dateien.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delegates to the project's UploadAnhang.
        /// </summary>
        private void cmdUploadAttachment()
        {
            CurrentProject.UploadAnhang();
        }

        private void cmdRequerryAttachment()
        {
            CurrentProject.ReorgAnhang();
        }


        #endregion Attachment

        #region Mail
        /// <summary>
        /// Sends the project's mail to one address entered by the user. The other fields are filled
        /// with sample values so that placeholders in the mail can be checked.
        /// </summary>
        private void cmdTestMail()
        {
            StatusBar.InfoText = "Test-Mail";

            if (CurrentProject != null)
            {


                // In the IsMagic mode a different default recipient is proposed, and a successful
                // send is followed by a result report.
                bool Debug = WpfUtils.IsMagic;

                string standard = "x@Y.de";
                if (Debug)
                {

                    standard = "tester@mail.example";
                }

                string maildress = this.GetString("Bitte geben Sie eine EMail-Adresse an", standard, "TestMail");

                Adresse xAdr = new Adresse
                {
                    ANREDE = "Herr",
                    VORNAME = "Max",
                    NAME = "Mustermann",
                    FIRMA = "Weltkonzern",
                    EMAIL = maildress
                };

                // StartMail returns a count; a positive value is taken as sent.
                if (mailer.StartMail(CurrentProject, xAdr) > 0)
                {
                    StatusBar.InfoText = "Mail erfolgreich versendet";

                    if (Debug == true)
                    {
                        this.SendMyResult("", 1, 1);
                    }
                }
                else
                {
                    StatusBar.InfoText = "! Mail nicht gesendet";
                }
            }
        }

        /// <summary>
        /// Test mails need an SMTP server and an existing HTML file for the current project.
        /// </summary>
        private bool canMailTest()
        {
            if (Lokal.CurrentMail.Optionen.SmtpServer.Length == 0)
            {
                return false;
            }

            if (CurrentProject != null)
            {
                if (CurrentProject.DateiHTML.Length > 0)
                {
                    if (File.Exists(CurrentProject.DateiHTML))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the project's mail to the selected address after confirmation.
        /// </summary>
        private void cmdSingleMail()
        {
            this.StatusBar.InfoText = "Einzelne Mail";

            string s = "Wollen Sie die Adresse\n" + this.CurrentAdress.ToString() + "\nversenden ?";
            if (QuestionBox(s, "Einzelne Mail versenden") == true)
            {
                int iRes = mailer.StartMail(this.CurrentProject, this.CurrentAdress);

                // The list is saved and reloaded after sending, so that any change the mailer made
                // to the address reaches the file.
                SaveAdressen();
                LoadAdressen();

                if (iRes > 0)
                {
                    StatusBar.InfoText = "Mails erfolgreich versendet";
                }
                else
                {
                    StatusBar.InfoText = "! Mail nicht gesendet";
                }
            }
        }

        /// <summary>
        /// Single mails need an existing HTML file, an SMTP server and a selected address with a
        /// non-empty mail address.
        /// </summary>
        private bool canSingleMail()
        {
            if (CurrentProject != null)
            {
                if (CurrentProject.DateiHTML.Length == 0)
                {
                    return false;
                }
                if (File.Exists(CurrentProject.DateiHTML) == false)
                {
                    return false;
                }
                if (Lokal.CurrentMail.Optionen.SmtpServer.Length == 0)
                {
                    return false;
                }
                if (this.Adressen.Count > 0 && this.CurrentAdress != null)
                {  // Einzelmail
                    return (this.CurrentAdress.EMAIL.Length > 0);
                }
            }
            return false;
        }


        private bool canMail()
        {
            // Bulk sending needs an SMTP server, an existing HTML file and at least one address,
            // and no bulk run still busy. Statuses are checked only when the batch is built.
            if (CurrentProject != null && !this.worker.IsBusy)
            {
                if (Lokal.CurrentMail.Optionen.SmtpServer.Length == 0)
                {
                    return false;
                }
                if (CurrentProject.DateiHTML.Length == 0)
                {
                    return false;
                }
                if (File.Exists(CurrentProject.DateiHTML) == false)
                {
                    return false;
                }
                if (Adressen.Count == 0)
                {
                    return false;
                }

                return true;
            }
            return false;
        }


        /// <summary>
        /// Collects the addresses still to be sent and, after confirmation, starts the background
        /// send.
        /// </summary>
        private void cmdAllMail()
        {

            int anz = 0;
            this.workAdr = new List<Adresse>();
            foreach (Adresse obj in Adressen)
            {
                // Addresses whose status starts with "#" or "!" are skipped; a missing status
                // counts as unsent.
                if ((obj.MAIL_STATUS??"").StartsWith("#") == false)
                {
                    if ((obj.MAIL_STATUS??"").StartsWith("!") == false)
                    {
                        this.workAdr.Add(obj);
                        anz++;
                    }
                }
                // A positive MaxMail caps the batch. With MaxMail 50 the loop stops as soon as 50
                // addresses are collected, and a value of 0 means no limit.
                if (Lokal.CurrentMail.Optionen.MaxMail > 0)
                {
                    if (workAdr.Count >= Lokal.CurrentMail.Optionen.MaxMail)
                    {
                        break;
                    }
                }
            }

            // This check comes after the loop, so an empty list falls through the loop with anz at
            // 0 and ends here.
            if (Adressen.Count == 0)
            {
                this.StatusBar.InfoText = "Keine Adressen vorhanden";
                return;
            }

            if (anz == 0)
            {
                this.StatusBar.InfoText = "Alle Adressen wurden bereits versendet";
               
                return;
            }

            this.StatusBar.InfoText = "Alle Mails versenden" + DateTime.Now.ToLongTimeString();

            // Read again only to show the limit in the dialog caption, for example "   [50]".
            int iMax = 0;
            string sMax = "";
            try
            {
                iMax = Lokal.CurrentMail.Optionen.MaxMail;
            }
            catch
            {
                iMax = 0;
            }

            if (iMax > 0)
            {
                sMax = string.Format("   [{0}]", iMax);
            }

            string s = "Wollen Sie " + anz.ToString() + " Adressen versenden ?";
            if (QuestionBox(s, "Adressversenden" + sMax) == true)
            {
                // Handlers are removed before they are added, so repeated runs do not attach them
                // twice to the single worker instance.
                this.worker.DoWork -= worker_DoWork;
                this.worker.RunWorkerCompleted -= worker_RunWorkerCompleted;
                this.worker.ProgressChanged -= worker_ProgressChanged;
                this.worker.DoWork += worker_DoWork;
                this.worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                this.worker.ProgressChanged += worker_ProgressChanged;
                this.worker.WorkerReportsProgress = true;
                // canMail is false until the run has completed.
                this.worker.RunWorkerAsync();
                DoAllMail.RaiseCanExecuteChanged();
                // Resets the last shown percentage so that the first progress callback of the new
                // run is always reported.
                this.alt = -1;
            }
        }

        /// <summary>
        /// Moves the progress bar to the reported percentage.
        /// </summary>
        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            StatusBar.ProgressValue = e.ProgressPercentage;
            WpfUtils.DoEvents();
        }

        /// <summary>
        /// Progress callback that the mailer calls for each address, given its position and mail
        /// address.
        /// </summary>
        private void Gesendet(bool erfolg, int pos, string mail)
        {
            // The percentage is taken against the full address list and capped at 100. Example:
            // pos 4 with 50 addresses gives (5 * 100) / 50 = 10.
            int proz = ((pos + 1) * 100) / this.Adressen.Count;

            if (proz > 100)
            {
                proz = 100;
            }
            // Status text and progress are updated only when the percentage changes, so a
            // 1000-address run reports at most about 101 times.
            if (alt != proz)
            {
                alt = proz;
                this.StatusBar.InfoText = $"{proz} % [{pos + 1}/{this.Adressen.Count}] ==> {mail}";
                this.worker.ReportProgress(proz);
                WpfUtils.DoEvents();
            }


        }

        /// <summary>
        /// Worker body: sends all collected addresses through the mailer and then reports the
        /// result. It runs on the worker thread.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            string sError = "";
            int anz = this.workAdr.Count;
            erfolg = 0;

			this.StatusBar.ProgressMinimum = 0;
			this.StatusBar.ProgressValue = 0;
			this.StatusBar.IsProgressVisible = true;
            // The bar range is 0 to 100 whenever addresses exist, matching the percentages from
            // Gesendet.
            this.StatusBar.ProgressMaximum = (this.Adressen.Count > 0) ? 100 : this.Adressen.Count;

            try
            {
                // Hooks the progress callback before the send so that every address is reported.
                mailer.Mailen = Gesendet;
                erfolg = mailer.StartMail(this.CurrentProject, this.workAdr);
                sError = mailer.Error;

            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
            finally
            {
                // This runs even when StartMail throws. The report then carries the exception
                // text. The address list is saved and reloaded on the UI thread, in
                // worker_RunWorkerCompleted.
                this.SendMyResult(sError, anz, erfolg);
            }
        }

        /// <summary>
        /// Mails a summary of a run to the configured log address. Nothing is sent when no log
        /// address is set.
        /// </summary>
        private void SendMyResult(string error, int anz, int erfolg)
        {
            if (this.Lokal.CurrentMail.Optionen.LogMailAdresse.Length > 0)
            {
                string Projektpfad = this.CurrentProject.ProjektPfad;

                // The subject starts as "[year@name]", then becomes "InfoMail [...] erledigt", or
                // "!!! InfoMail [...] unvollständig" when an error text is given.
                string Subject = "[" + this.CurrentProject.Jahr.ToString() + "@" + this.CurrentProject.Name + "]";
                string Text = "Ausgabepfad " + Projektpfad;

                Text = Text + "\nVon " + anz.ToString() + " Mails";
                Text = Text + "\nwurden " + erfolg.ToString() + " erledigt\n";

                if (error.Length > 0)
                {
                    Subject = "!!! InfoMail " + Subject + " unvollständig";
                    Text = Text + "\nFehler:\n" + error + "\n";
                }
                else
                {
                    Subject = "InfoMail " + Subject + " erledigt";
                }

                // The project's mailer log is appended to the body.
                Text = Text + IM_Util.MailerToLog(Projektpfad);

                mailer.SendResult(this.Lokal.CurrentMail.Optionen.LogMailAdresse, Subject, Text);
            }

        }

        /// <summary>
        /// Runs when the worker finishes. It saves and reloads the list, re-enables the bulk
        /// command and resets the progress bar.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
			SaveAdressen();
			LoadAdressen();
			DoAllMail.RaiseCanExecuteChanged();

			StatusBar.IsProgressVisible = false;
			StatusBar.ProgressMinimum = 0;
			StatusBar.ProgressMaximum = 100;
			StatusBar.ProgressValue = 0;

			// Reports the batch's success count against the whole list, for example "48 von 120
			// versendet".
			StatusBar.InfoText = erfolg.ToString() + " von " + Adressen.Count.ToString() + " versendet";
        }        

        #endregion Mail

        // HAUPTROUTINEN
        internal int LoadAdressen()
        {
            // Replaces the address list with the file contents of the current project and returns
            // the count. A non-empty list makes its first address current, and an empty list
            // leaves the current address unchanged.
            List<Adresse> lst = IM_Util.LoadAdressen(CurrentProject.ProjektPfad);
            if (lst.Count == 0)
            {
                this.Adressen = new ObservableCollection<Adresse>();
            }
            else
            {
                this.Adressen = new ObservableCollection<Adresse>(lst);
                CurrentAdress = Adressen[0];
            }

            RaisePropertyChanged(nameof(Adressen));

            this.ModiAdressen = false;

            return Adressen.Count;
        }

        internal void SaveAdressen()
        {
            // Writes the whole collection to the project folder through the SaveAdressen extension
            // and marks the list as unchanged.
            this.Adressen.SaveAdressen(CurrentProject.ProjektPfad);

            RaisePropertyChanged(nameof(Adressen));
            this.ModiAdressen = false;
        }

        /// <summary>
        /// Reads all vCards from the file and replaces the whole address list with the usable ones.
        /// Returns -1 when the file holds no cards, otherwise the number of usable cards.
        /// </summary>
        internal int ImportAdressenVCard(string dateiName)
        {
            List<vCard> lst = new List<vCard>();

            using (StreamReader Datei = new StreamReader(dateiName))
            {
                // Each vCard constructor call reads one card from the shared reader, so the loop
                // continues card by card until the stream ends.
                while (!Datei.EndOfStream)
                {
                    vCard tmp = new vCard(Datei);
                    if (tmp != null)
                    {
                        lst.Add(tmp);
                    }
                }
            }

            int anz = -1;
            if (lst.Count > 0)
            {
                anz = 0;
                // The existing addresses are discarded here, not merged, and cmdImportVCard then
                // saves the new list over the project's address file.
                Adressen = new ObservableCollection<Adresse>();
                Adresse a;
                foreach (vCard vc in lst)
                {
                    // Only cards with a family name and at least one mail address are used, taking
                    // the first mail address. Such a card is counted even when building its
                    // address throws.
                    if (vc.FamilyName.Length > 0 && vc.EmailAddresses.Count > 0)
                    {
                        anz++;
                        try
                        {
                            a = new Adresse
                            {
                                ID = IM_Util.NewGuid(),
                                ADR_ID = "K",
                                NAME = vc.FamilyName,
                                ANREDE = vc.Title,
                                VORNAME = vc.GivenName,
                                EMAIL = vc.EmailAddresses.First().Address,
                                FIRMA = vc.Organization
                            };

                            this.Adressen.Add(a);
                        }
                        catch
                        {
                        }
                    }
                }
                // The imported list is marked as unchanged although it has not been saved yet.
                this.ModiAdressen = false;
            }
            return anz;
        }


    }
}
