/*
 * Defines the "Report an Issue" routed command. Constructing the proxy is enough, because the base
 * binds the command on the window and adds it to its title bar commands.
 */
using System.Windows.Input;
using SeldaNix.Common.UI.Controls;

namespace SeldaNix.AppUI.Commands
{
    /// <summary>
    /// The shell window's "Report an Issue" command.
    /// </summary>
    public sealed class ReportAnIssueCommandProxy : ShellWindowCommandProxy, IReportAnIssueCommandProxy
    {
        public static readonly RoutedUICommand ReportAnIssue = new RoutedUICommand("Report an Issue", nameof(ReportAnIssue), typeof(BlueWindow));

        public ReportAnIssueCommandProxy(BlueWindow window) : base(window, ReportAnIssue)
        {
        }
    }
}
