/*
 * Content share state; Stopped comes first, so it is the default value.
 */
namespace SeldaNix.AppUI.DTOs.Collaboration
{
    public enum UiContentShareStatus
    {
        Stopped,
        Active,
        Paused
    }
}
