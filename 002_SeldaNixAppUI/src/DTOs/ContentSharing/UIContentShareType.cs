/*
 * Kinds of content a selection can share; unrecognized JSON strings read back as None.
 */
namespace SeldaNix.AppUI.DTOs.ContentSharing
{
    public enum UIContentShareType
    {
        None,
        Desktop,
        Application,
        Window,
        Whiteboard,
    }
}
