/*
 * Names three panning input modes; None is zero and therefore the default.
 */
namespace SeldaNix.MediaClient.WPF.DTOs
{
    public enum PanningInputMode
    {
        None,
        Manual,
        Interactive
    }
}
