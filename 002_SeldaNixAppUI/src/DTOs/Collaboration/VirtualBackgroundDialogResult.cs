/*
 * Virtual background prompt outcome; Cancel is zero and therefore the default.
 */
namespace SeldaNix.AppUI.DTOs.Collaboration
{
    public enum VirtualBackgroundDialogResult
    {
        Cancel  = 0,
        Install = 1
    }
}
