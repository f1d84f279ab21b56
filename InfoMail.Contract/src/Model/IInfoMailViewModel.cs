namespace InfoMail.Model
{
    /// <summary>
    /// What the views and dialogs call on the main view model.
    /// </summary>
    public interface IInfoMailViewModel
    {
        InfoMailConfig Lokal { get; }
        Templates Styles { get; }
        Projekte Projekte { get; }
        System.Version AktVersion { get; }

        void Startup();
        void Cleanup();
        string TestLizenz( string mail, string nummer, int version );
        bool GetLizenz( string name, string mail, string nummer );
        bool NewProjekt( string name, int year, string template );
    }

    /// <summary>
    /// Text, state and progress shown in the status bar of the main window.
    /// </summary>
    public interface IStatusbarViewModel
    {
        string InfoText { get; set; }
        string CurrentState { get; set; }
        double ProgressMinimum { get; set; }
        double ProgressMaximum { get; set; }
        double ProgressValue { get; set; }
        bool IsProgressVisible { get; set; }
    }
}
