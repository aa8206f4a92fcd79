/*
 * Annotation window state service extended with a single Clear operation.
 */
using SeldaNix.Common.UI.Interfaces;

namespace SeldaNix.AppUI.Interfaces.Annotation
{
    public interface IAnnotationWindow : IWindowStateService
    {
        void Clear();
    }
}
