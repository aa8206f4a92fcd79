/*
 * Abstracts one WPF window so callers can read and change it from any thread; WindowManager
 * implements it by running each window access on the window's dispatcher, and its Dispose does
 * nothing unless a subclass overrides it.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// Gives access to one application window: its state, bounds, title, background and menu.
    /// </summary>
    public interface IWindowManager : IDisposable
    {
        Window Window { get; }

        bool IsLoaded { get; }

        bool IsActive { get; }

        bool IsClosed { get; }

        bool IsForeground { get; }

        WindowState WindowState { get; }

        Size Dimensions { get; set; }

        Point Location { get; set; }

        Rect Bounds { get; set; }

        Rect BoundingMonitor { get; }

        string Title { get; set; }

        Brush Background { get; set; }

        int IdleTime { get; set; }

        IMenuManager MenuManager { get; }

        void Activate();

        void Restore();

        void Minimize();

        void Maximize();

        void BringToFront();

        /// <summary>
        /// WindowManager implements this by minimizing the window, the same as Minimize.
        /// </summary>
        void SendToBack();
    }
}
