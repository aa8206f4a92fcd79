/*
 * Opens, focuses and closes a single developer-support window on the WPF UI thread. It shares
 * three pieces of state: an open flag, the live window and that window's Close delegate, and the
 * window's Closed handler resets all three. Every window operation goes through
 * ExecuteOnDispatcher, so callers on any thread are marshalled to the application dispatcher.
 * Those calls are silently dropped once there is no application or its dispatcher has shut down.
 * Disposing closes the window if it is still open.
 */
namespace WelvoNor.Managers
{
  using System;
  using System.Windows;

  using SeldaNix.MediaClient.Interfaces;

  using ReactNative.Bridge;
  using WelvoNor.Interfaces;
  using WelvoNor.Views;

  internal class DevSupportManager : IDevSupportManager, IDisposable
  {
    public DevSupportManager(ReactContext context, Func<IMediaClient> mediaClientLocator)
    {
      Context = context ?? throw new ArgumentNullException("context", "The ReactContext argument is required!");
      MediaClientLocator = mediaClientLocator ?? throw new ArgumentNullException("mediaClientLocator", "The MediaClientLocator argument is required!");
    }

    /// <summary>
    /// The finalizer passes false, so it never touches the window or the dispatcher from the
    /// finalizer thread.
    /// </summary>
    ~DevSupportManager()
    {
      Dispose(disposing: false);
    }

    private ReactContext Context { get; }

    private Func<IMediaClient> MediaClientLocator { get; }

    private IMediaClient MediaClient => MediaClientLocator?.Invoke();

    private DevSupportWindow devSupportWindow;

    private Action dismissDevSupportWindow;

    private bool devSupportWindowOpen;

    private bool isDisposed;

    /// <summary>
    /// Runs at most once, because isDisposed is set in finally even when closing throws, and any
    /// exception from closing is swallowed so Dispose never throws to its callers.
    /// </summary>
    private void Dispose(bool disposing) {
      if (isDisposed) return; // Ref: https://msdn.microsoft.com/en-us/library/z4q4zd3w.aspx#Anchor_4

      try {
        if (disposing) {
          // Call cleanup methods that use/reference other objects

          // Close Dev Support Window if it's still open
          CloseDevSupportWindow();
        }
      }
#pragma warning disable CC0004 // Catch block cannot be empty
      catch { } // AC 8.  Catch any unhandled exceptions bubbling up from the Dispose method to clients of this object.
#pragma warning restore CC0004 // Catch block cannot be empty
      finally {
        isDisposed = true; // Consume event so that it is only once per instance. Ref: https://msdn.microsoft.com/en-us/library/75b8y5bd.aspx#design_first_variation
      }
    }

    public void Dispose() {
      Dispose(disposing: true);
      GC.SuppressFinalize(this);  // Ref: http://stackoverflow.com/questions/3075073/dispose-and-finalize
    }

    public void ShowDevSupportWindow() {
      ExecuteOnDispatcher(() => {
        // A second request while the window is open only brings it to the front instead of
        // creating another window.
        if (devSupportWindow != null && devSupportWindowOpen) {
          devSupportWindow.Activate();
          return;
        }
        devSupportWindowOpen = true;
        devSupportWindow = new DevSupportWindow(Context, MediaClientLocator);
        // Clearing all three fields on close lets the next ShowDevSupportWindow build a fresh
        // window; otherwise the stale flag would keep trying to activate a closed one.
        devSupportWindow.Closed += (_, __) => {
          devSupportWindowOpen = false;
          dismissDevSupportWindow = null;
          devSupportWindow = null;
        };
        // The window is owned by the main window only when that window exists and has loaded;
        // otherwise it is centered on the screen.
        if (Application.Current != null
          && Application.Current.MainWindow != null
          && Application.Current.MainWindow.IsLoaded
        ) {
          devSupportWindow.Owner = Application.Current.MainWindow;
        } else {
          devSupportWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        dismissDevSupportWindow = devSupportWindow.Close;
        devSupportWindow.Show();
        devSupportWindow.Show();
      });
    }

    public void CloseDevSupportWindow() {
      ExecuteOnDispatcher(() => {
        if (devSupportWindowOpen) {
          dismissDevSupportWindow?.Invoke();
        }
      });
    }

    /// <summary>
    /// Runs the callback inline when already on the UI thread, otherwise blocks in
    /// Dispatcher.Invoke until it finishes.
    /// </summary>
    private static void ExecuteOnDispatcher(Action callback) {
      if (callback == null) {
        throw new InvalidOperationException("Callback action is required!");
      }

      var dispatcher = Application.Current?.Dispatcher;
      if (
        dispatcher == null ||
        dispatcher.HasShutdownFinished
      ) {
        return;
      }

      if (dispatcher.CheckAccess()) {
        callback();
      }
      else {
        dispatcher.Invoke(callback);
      }
    }
  }
}
