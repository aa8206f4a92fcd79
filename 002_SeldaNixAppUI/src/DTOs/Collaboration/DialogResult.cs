/*
 * Dialog outcomes, each pinned to an explicit integer from zero to three.
 */
namespace SeldaNix.AppUI.DTOs.Collaboration
{
    public enum DialogResult
    {
        RemindMeLater = 0,
        InstallNow    = 1,
        Continue      = 2,
        TryAgain      = 3
    }
}
