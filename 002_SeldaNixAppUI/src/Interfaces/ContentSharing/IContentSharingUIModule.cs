namespace SeldaNix.AppUI.Interfaces.ContentSharing
{
    /// <summary>
    /// The React module that shows the content share selector.
    /// </summary>
    public interface IContentSharingUIModule
    {
    }
}
