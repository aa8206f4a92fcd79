/*
 * Gives access to the content-sharing and widget UI modules through two read-only properties.
 */
using SeldaNix.AppUI.Interfaces.ContentSharing;
using SeldaNix.AppUI.Interfaces.Widget;

namespace SeldaNix.AppUI.Interfaces
{
    public interface IAppUIPackage
    {
        IContentSharingUIModule ContentSharingUIModule { get; }
        IWidgetUIModule WidgetUIModule { get; }
    }
}
