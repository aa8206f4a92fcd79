using SeldaNix.WebView.Interfaces;

namespace SeldaNix.WebView.DTOs
{
    /// <summary>
    /// Settings of an embedded web control. Proxies override the properties to reach a live control.
    /// </summary>
    public class WebControlSettings : IWebControlSettings
    {
        public virtual bool AreDefaultContextMenusEnabled { get; set; } = true;

        public virtual bool AreBrowserAcceleratorKeysEnabled { get; set; } = true;

        public virtual bool AreDropTargetNavigationsEnabled { get; set; } = true;

        public virtual bool AreDevToolsEnabled { get; set; } = true;

        public virtual bool AreNewWindowsAllowed { get; set; } = true;

        public virtual bool AreScriptErrorsSuppressed { get; set; }

        public virtual bool AreHostObjectsAllowed { get; set; } = true;

        public virtual bool IsScriptEnabled { get; set; } = true;

        public virtual bool IsWebMessageEnabled { get; set; } = true;

        /// <summary>
        /// Settings that only one kind of web control understands.
        /// </summary>
        public object AdditionalSettings { get; set; }
    }
}
