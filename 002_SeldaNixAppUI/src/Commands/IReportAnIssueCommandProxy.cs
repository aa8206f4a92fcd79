namespace SeldaNix.AppUI.Commands
{
    /// <summary>
    /// The shell window's "Report an Issue" command.
    /// </summary>
    public interface IReportAnIssueCommandProxy : IShellWindowCommandProxy
    {
    }
}
