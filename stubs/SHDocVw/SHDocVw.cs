// Stand-in for the SHDocVw COM interop assembly (the Internet Explorer WebBrowser control's type
// library). Interfaces only, with the members the web view part calls; the real objects come from
// COM on Windows, so nothing here implements them.
namespace SHDocVw
{
    public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel);

    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);

    public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object pDisp, ref object URL);

    public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel);

    public delegate void DWebBrowserEvents2_NewWindow3EventHandler(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);

    public interface IWebBrowser2
    {
        bool Silent { get; set; }

        bool RegisterAsDropTarget { get; set; }

        void Stop();
    }

    public interface DWebBrowserEvents_Event
    {
    }

    public interface DWebBrowserEvents2_Event
    {
        event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;

        event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

        event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;

        event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;

        event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
    }

    public interface WebBrowser : IWebBrowser2, DWebBrowserEvents2_Event, DWebBrowserEvents_Event
    {
    }
}
