/*
 * Wraps one WPF window so any thread can query or change it: each property and method that touches
 * the window goes through ExecuteOnDispatcher, which runs inline on the window's thread and
 * otherwise blocks on Dispatcher.Invoke until done. IsClosed and IdleTime are plain fields read
 * without the dispatcher. Subclasses supply a menu manager through CreateMenuManager and may bind
 * F1 with RegisterHelpCommand.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using SeldaNix.ApplicationCore.Interfaces;

namespace SeldaNix.ApplicationCore.Managers
{
    /// <summary>
    /// Window manager over a WPF window; every read and write runs on the window's dispatcher.
    /// </summary>
    public class WindowManager : IWindowManager
    {
        /// <summary>
        /// Created on the first read of MenuManager through the virtual CreateMenuManager, so a
        /// subclass's override sees a fully constructed object.
        /// </summary>
        private readonly Lazy<IMenuManager> menuManager;
        private bool isClosed;

        public WindowManager(Window window)
        {
            Window = window ?? throw new ArgumentNullException(nameof(window));
            // The flag is set from the Closed event so IsClosed can be read without a dispatcher
            // call; the handler is never removed and lives as long as the window.
            Window.Closed += (sender, args) => isClosed = true;
            menuManager = new Lazy<IMenuManager>(CreateMenuManager);
        }

        public Window Window { get; }

        public bool IsLoaded => ExecuteOnDispatcher(() => Window.IsLoaded);

        public bool IsActive => ExecuteOnDispatcher(() => Window.IsActive);

        public bool IsClosed => isClosed;

        /// <summary>
        /// An active window that is minimized counts as not in the foreground.
        /// </summary>
        public bool IsForeground => ExecuteOnDispatcher(() => Window.IsActive && Window.WindowState != WindowState.Minimized);

        public WindowState WindowState => ExecuteOnDispatcher(() => Window.WindowState);

        public Size Dimensions
        {
            // Reads the rendered ActualWidth and ActualHeight while the setter writes Width and
            // Height, so a read right after a write can still give the old size until layout runs.
            get => ExecuteOnDispatcher(() => new Size(Window.ActualWidth, Window.ActualHeight));
            set => ExecuteOnDispatcher(() => { Window.Width = value.Width; Window.Height = value.Height; });
        }

        public Point Location
        {
            get => ExecuteOnDispatcher(() => new Point(Window.Left, Window.Top));
            set => ExecuteOnDispatcher(() => { Window.Left = value.X; Window.Top = value.Y; });
        }

        public Rect Bounds
        {
            get => ExecuteOnDispatcher(() => new Rect(Window.Left, Window.Top, Window.ActualWidth, Window.ActualHeight));
            set => ExecuteOnDispatcher(() =>
            {
                Window.Left = value.X;
                Window.Top = value.Y;
                Window.Width = value.Width;
                Window.Height = value.Height;
            });
        }

        /// <summary>
        /// Screen.FromHandle picks the monitor holding the largest part of the window and reports
        /// its bounds in Screen's own pixel units.
        /// </summary>
        public Rect BoundingMonitor => ExecuteOnDispatcher(() =>
        {
            var bounds = Screen.FromHandle(new WindowInteropHelper(Window).Handle).Bounds;
            return new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        });

        public string Title
        {
            get => ExecuteOnDispatcher(() => Window.Title);
            set => ExecuteOnDispatcher(() => Window.Title = value);
        }

        public Brush Background
        {
            get => ExecuteOnDispatcher(() => Window.Background);
            set => ExecuteOnDispatcher(() => Window.Background = value);
        }

        /// <summary>
        /// Seconds without input after which the application counts the user as idle.
        /// </summary>
        public int IdleTime { get; set; }

        public IMenuManager MenuManager => menuManager.Value;

        /// <summary>
        /// Raised when the window's help command (F1) is invoked, once <see cref="RegisterHelpCommand"/> bound it.
        /// </summary>
        public event EventHandler HelpCommandInvoked;

        public void Activate() => ExecuteOnDispatcher(() => Window.Activate());

        public void Restore() => ExecuteOnDispatcher(() => Window.WindowState = WindowState.Normal);

        public void Minimize() => ExecuteOnDispatcher(() => Window.WindowState = WindowState.Minimized);

        public void Maximize() => ExecuteOnDispatcher(() => Window.WindowState = WindowState.Maximized);

        /// <summary>
        /// Setting Topmost and clearing it again raises the window above others without leaving it
        /// always on top; Activate then gives it focus.
        /// </summary>
        public void BringToFront() => ExecuteOnDispatcher(() =>
        {
            Window.Topmost = true;
            Window.Topmost = false;
            Window.Activate();
        });

        public void SendToBack() => ExecuteOnDispatcher(() => Window.WindowState = WindowState.Minimized);

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Creates the manager of the window's menu, or null when the window has none.
        /// </summary>
        protected virtual IMenuManager CreateMenuManager() => null;

        /// <summary>
        /// Binds the window's help command, so that invoking it raises <see cref="HelpCommandInvoked"/>.
        /// </summary>
        protected void RegisterHelpCommand()
        {
            // The binding is added on the dispatcher because CommandBindings belongs to the
            // window's thread; each call adds another binding.
            ExecuteOnDispatcher(() => Window.CommandBindings.Add(new CommandBinding(ApplicationCommands.Help,
                (sender, e) => HelpCommandInvoked?.Invoke(this, EventArgs.Empty))));
        }

        /// <summary>
        /// Dispatcher.Invoke waits for the action and rethrows its exception to the caller, so
        /// callers see the same behaviour as an inline call.
        /// </summary>
        protected void ExecuteOnDispatcher(Action action)
        {
            if (Window.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Window.Dispatcher.Invoke(action);
            }
        }

        protected T ExecuteOnDispatcher<T>(Func<T> func)
        {
            return Window.Dispatcher.CheckAccess() ? func() : Window.Dispatcher.Invoke(func);
        }
    }
}
