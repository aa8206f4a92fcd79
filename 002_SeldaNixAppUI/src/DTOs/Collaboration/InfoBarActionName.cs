/*
 * Info bar action names with explicit values; zero means Unknown.
 */
namespace SeldaNix.AppUI.DTOs.Collaboration
{
    public enum InfoBarActionName
    {
        Unknown = 0,
        Annotate = 1,
        PauseScreenShare = 2
    }
}
