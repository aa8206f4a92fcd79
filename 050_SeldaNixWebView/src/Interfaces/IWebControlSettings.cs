/*
 * Lists the switches an adapter applies to its control. WebControlSettings defaults each one to
 * true, except script error suppression, which defaults to false.
 */
namespace SeldaNix.WebView.Interfaces
{
    public interface IWebControlSettings
    {
        bool AreDefaultContextMenusEnabled { get; set; }

        bool AreBrowserAcceleratorKeysEnabled { get; set; }

        bool AreDropTargetNavigationsEnabled { get; set; }

        bool AreDevToolsEnabled { get; set; }

        bool AreNewWindowsAllowed { get; set; }

        bool AreScriptErrorsSuppressed { get; set; }

        bool AreHostObjectsAllowed { get; set; }

        bool IsScriptEnabled { get; set; }

        bool IsWebMessageEnabled { get; set; }
    }
}
