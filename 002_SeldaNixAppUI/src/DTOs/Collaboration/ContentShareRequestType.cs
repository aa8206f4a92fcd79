/*
 * Kind of content share request: none, or prompt for a desktop selection.
 */
namespace SeldaNix.AppUI.DTOs.Collaboration
{
    public enum ContentShareRequestType
    {
        None,
        PromptForDesktopSelection
    }
}
