namespace InfoMail.Model
{
    /// <summary>
    /// The dialogs the view model resolves through the service locator; each gets the view model
    /// and returns whether it was confirmed.
    /// </summary>
    public interface IConfigDirDialog
    {
        bool ShowDialog( IInfoMailViewModel viewModel );
    }

    public interface IImportCSVDialog
    {
        bool ShowDialog( IInfoMailViewModel viewModel );
    }

    public interface INewProjectDialog
    {
        bool ShowDialog( IInfoMailViewModel viewModel );
    }

    public interface IProgrammDialog
    {
        bool ShowDialog( IInfoMailViewModel viewModel );
    }

    public interface IRegistrierDialog
    {
        bool ShowDialog( IInfoMailViewModel viewModel );
    }

    /// <summary>
    /// Edits the column mapping of a CSV layout and returns it.
    /// </summary>
    public interface IColumnMappingDialog
    {
        csvMapping ShowDialog( csvMapping Mapping );
    }
}
