using System.Collections.Generic;
using System.IO;
using System.Linq;

using InfoMail.Contract;

namespace InfoMail.Model
{
    /// <summary>
    /// Years and projects of a mail directory: &lt;mail dir&gt;\&lt;year&gt;\&lt;project&gt;\MailInfo.pmx.
    /// Choosing another year fills Projects and clears SelectedProjekt; choosing a project raises
    /// PropertyChanged "SelectedProjekt", on which the view model loads it.
    /// </summary>
    public class Projekte : NotificationBase
    {
        public static Projekte Create( string MailDir )
        {
            var prj = new Projekte();
            prj.Requerry( MailDir );
            return prj;
        }

        /// <summary>
        /// The numeric subfolders of the mail directory, ascending.
        /// </summary>
        public List<int> Jahre
        {
            get => _jahre;
            set => SetProperty( ref _jahre, value );
        }

        public int SelectedYear
        {
            get => _selectedYear;
            set
            {
                var neu = SetProperty( ref _selectedYear, value );
                Projects = ProjekteVon( value ).ToArray();
                if ( neu )
                    SelectedProjekt = "";
            }
        }

        /// <summary>
        /// The projects of the selected year.
        /// </summary>
        public string[] Projects
        {
            get => _projects;
            set => SetProperty( ref _projects, value );
        }

        public string SelectedProjekt
        {
            get => _selectedProjekt;
            set => SetProperty( ref _selectedProjekt, value );
        }

        /// <summary>
        /// Reads years and projects anew; the projects of the selected year are refreshed.
        /// </summary>
        public void Requerry( string MailDir )
        {
            _liste = new SortedDictionary<int, List<string>>();
            if ( Directory.Exists( MailDir ) )
            {
                foreach ( var jahrDir in Directory.GetDirectories( MailDir ) )
                {
                    var jahr = Path.GetFileName( jahrDir ).ToInt();
                    if ( jahr > 0 )
                        _liste[jahr] = Directory.GetDirectories( jahrDir )
                            .Where( d => File.Exists( Path.Combine( d, IM_Defines.PRJ_DATEI ) ) )
                            .Select( Path.GetFileName ).OrderBy( n => n ).ToList();
                }
            }

            Jahre = _liste.Keys.ToList();
            Projects = ProjekteVon( SelectedYear ).ToArray();
        }

        /// <summary>
        /// True when the selected project exists in the selected year.
        /// </summary>
        public bool ProjektExist()
        {
            return Contains( SelectedProjekt ?? "", SelectedYear ).Length > 0;
        }

        /// <summary>
        /// The last year that holds projects, else the last year, else 0.
        /// </summary>
        public int GetLastYear()
        {
            var mitProjekten = _liste.Where( j => j.Value.Count > 0 ).Select( j => j.Key ).ToList();
            return mitProjekten.Count > 0 ? mitProjekten.Last() : Jahre.LastOrDefault();
        }

        /// <summary>
        /// The last project of the selected year, "" when there is none.
        /// </summary>
        public string GetLastProjekt()
        {
            return Projects.LastOrDefault() ?? "";
        }

        /// <summary>
        /// The stored name of the project in that year (compared without case), "" when missing.
        /// </summary>
        public string Contains( string Name, int Jahr )
        {
            return ProjekteVon( Jahr ).FirstOrDefault( p => p.ToUpper() == Name.ToUpper() ) ?? "";
        }

        public string First( int Jahr )
        {
            return ProjekteVon( Jahr ).FirstOrDefault() ?? "";
        }

        public void Set( string Name, int Jahr )
        {
            SelectedYear = Jahr;
            SelectedProjekt = Name;
        }

        public bool IsNew( string Name, int Jahr )
        {
            return Contains( Name, Jahr ).Length == 0;
        }

        private List<string> ProjekteVon( int Jahr )
        {
            return _liste.TryGetValue( Jahr, out var lst ) ? lst : new List<string>();
        }

        #region private Definitionen

        private SortedDictionary<int, List<string>> _liste = new SortedDictionary<int, List<string>>();
        private List<int> _jahre = new List<int>();
        private int _selectedYear;
        private string[] _projects = new string[0];
        private string _selectedProjekt = "";

        #endregion
    }
}
