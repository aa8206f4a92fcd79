/*
 * What is shared: nothing, the whole desktop, an application or a window.
 */
namespace SeldaNix.AppUI.DTOs.Collaboration
{
    public enum UIContentShareType
    {
        None,
        Desktop,
        Application,
        Window
    }
}
