using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using InfoMail.Contract;

namespace InfoMail.Model
{
    /// <summary>
    /// Local configuration (IM_Util.LokalConfigDatei()): the mail directories by key, the editors
    /// and the import program. CurrentMail is the directory in use, AktMail the one chosen in the
    /// ConfigDir dialog.
    /// </summary>
    [XmlRoot( "InfoMailConfig" )]
    public class InfoMailConfig : NotificationBase
    {
        public List<InfoMailDirItem> DirItems
        {
            get => _dirItems;
            set => SetProperty( ref _dirItems, value );
        }

        /// <summary>
        /// Never null: without a configured directory an entry with Dir null.
        /// </summary>
        [XmlIgnore]
        public InfoMailDirItem CurrentMail
        {
            get => _currentMail;
            set => SetProperty( ref _currentMail, value );
        }

        [XmlIgnore]
        public InfoMailDirItem AktMail
        {
            get => _aktMail;
            set => SetProperty( ref _aktMail, value );
        }

        public string HtmlEditor
        {
            get => _htmlEditor;
            set => SetProperty( ref _htmlEditor, value );
        }

        public string TextEditor
        {
            get => _textEditor;
            set => SetProperty( ref _textEditor, value );
        }

        public string ImportProg
        {
            get => _importProg;
            set => SetProperty( ref _importProg, value );
        }

        /// <summary>
        /// Extra argument for the import program.
        /// </summary>
        public string Argument
        {
            get => _argument;
            set => SetProperty( ref _argument, value );
        }


        /// <summary>
        /// Reads the local configuration (a new one when there is none) and sets CurrentMail to
        /// the entry of the key.
        /// </summary>
        public static InfoMailConfig Load( string Key )
        {
            var cfg = Load<InfoMailConfig>( IM_Util.LokalConfigDatei() );
            cfg.SetCurrentMail( Key );
            cfg.ResetModified();
            return cfg;
        }

        /// <summary>
        /// Makes the entry with the key (case-insensitive), else the first, the current one and
        /// loads the MailOptionen of its directory.
        /// </summary>
        public void SetCurrentMail( string Key )
        {
            var item = DirItems.FirstOrDefault( d => string.Equals( d.Key, Key, StringComparison.OrdinalIgnoreCase ) )
                       ?? DirItems.FirstOrDefault()
                       ?? new InfoMailDirItem();

            if ( item.Dir != null )
            {
                item.Optionen = Load<MailOptionen>( Path.Combine( item.Dir, IM_Defines.OPTION_DATEI ) );
                item.Optionen.Root = item.Dir;
            }

            CurrentMail = item;
        }

        /// <summary>
        /// Save() writes to the local configuration file and creates its folder.
        /// </summary>
        public override bool Save( string FileName = "" )
        {
            var datei = FileName.Length > 0 ? FileName : KonfigDatei();
            IM_Util.MakePath( Path.GetDirectoryName( datei ) );
            return base.Save( datei );
        }

        protected override string KonfigDatei()
        {
            return IM_Util.LokalConfigDatei();
        }

        #region private Definitionen

        private List<InfoMailDirItem> _dirItems = new List<InfoMailDirItem>();
        private InfoMailDirItem _currentMail = new InfoMailDirItem();
        private InfoMailDirItem _aktMail;
        private string _htmlEditor = "";
        private string _textEditor = "";
        private string _importProg = "";
        private string _argument = "";

        #endregion
    }
}
