namespace SeldaNix.AppUI.Interfaces.Widget
{
    /// <summary>
    /// The React module that shows the meeting widget.
    /// </summary>
    public interface IWidgetUIModule
    {
    }
}
