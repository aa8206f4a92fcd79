// Stand-in for Prism.Services.Dialogs (Prism library, not served by any registry): 002 names the
// namespace in a using and calls none of its members; this type only makes the namespace exist.
namespace Prism.Services.Dialogs
{
    /// <summary>
    /// Shows dialogs; no member is called by this project.
    /// </summary>
    public interface IDialogService
    {
    }
}
