using SeldaNix.MediaClient.Utilities;
using SeldaNix.WindowTracking.Extensions;
using System.Diagnostics;

namespace SeldaNix.WindowTracking.DTOs
{
    /// <summary>
    /// Represents a window's rectangle instance that gets a <see cref="RECT"/> of a <see cref="HWNDWrapper"/>
    /// </summary>
    public class WindowRect
        : NamedRect
    {
        /* Members */
        
        private HWNDWrapper window;

        /* Constructors: */

        public WindowRect(HWNDWrapper window)
        {
            // Not checked for null here, but ComputeName and ComputeRect both dereference it.
            this.window = window;
        }

        /* Methods: */

        /// <summary>
        /// Gets the window's owner process name
        /// and generates string that identifies window with its styles
        /// </summary>
        /// <returns></returns>
        protected override string ComputeName()
        {
            // The owning process can be null. The ?. operators then leave its Id and name empty in
            // the text rather than throwing.
            Process owner = window.GetCacheRecord().Process;
            string ownerName = owner?.GetCacheRecord().ProcessName;

            // The name includes visibility, cloaking and foreground state, so the same window
            // gives different text as that state changes.
            return $"Window: {{ HWND: {window}, Visible: {window.IsVisible}, Cloaked: {window.IsCloacked}, IsForeground: {window.IsForeground}, Process: {owner?.Id} \"{ownerName}\", WindowClass: \"{window.ClassName}\", WindowStyles: ({window.Style}, {window.ExStyle}) }}";
        }

        protected override RECT ComputeRect() => window.WindowRect;

        /// <summary>
        /// The clone gets only the window handle, not any values already computed.
        /// </summary>
        protected override NamedRect Clone() => new WindowRect(window);
    }
}
