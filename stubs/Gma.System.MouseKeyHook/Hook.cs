// Stand-in for MouseKeyHook: global input hooks are a device of the desktop session; this hands out a source that installs no hook and raises no event.
using System;
using System.Windows.Forms;

namespace Gma.System.MouseKeyHook
{
    /// <summary>
    /// Global mouse events.
    /// </summary>
    public interface IKeyboardMouseEvents : IDisposable
    {
        event MouseEventHandler MouseDragStarted;

        event MouseEventHandler MouseDragFinished;
    }

    /// <summary>
    /// Hands out the global event source.
    /// </summary>
    public static class Hook
    {
        public static IKeyboardMouseEvents GlobalEvents()
        {
            return new GlobalEventSource();
        }

        private sealed class GlobalEventSource : IKeyboardMouseEvents
        {
            public event MouseEventHandler MouseDragStarted;

            public event MouseEventHandler MouseDragFinished;

            public void Dispose()
            {
                MouseDragStarted = null;
                MouseDragFinished = null;
            }
        }
    }
}
