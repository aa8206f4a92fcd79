/*
 * Describes one window filter: a window matches only if every criterion that is set holds, and
 * unset criteria are skipped. The criteria are an exact handle, regexes for process name, class
 * name and title, required style bits, and foreground state. Process names come from a shared
 * cache that a timer rebuilds from the running processes every second, so they are not queried for
 * each window.
 */
namespace SeldaNix.WindowTracking.WindowTracking
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
    using System.Timers;

    using SeldaNix.MediaClient.Utilities;

    public class BlackListItem
    {
        #region Static Fields

        /// <summary>
        /// Static, so every item shares one cache and one timer. The timer starts when the class is
        /// first used.
        /// </summary>
        private static ProcessNameCache processNameCache = new ProcessNameCache();

        #endregion

        #region Fields

        /// <summary>
        /// Each regex is built from its pattern on the first Match that needs it and then reused.
        /// Changing a pattern after that has no effect on this item.
        /// </summary>
        private Regex classNameRegex;

        private Regex processNameRegex;

        private Regex titleRegex;

        #endregion

        #region Public Properties

        public nint? HWND { get; set; }

        public string ProcessNamePattern { get; set; }

        public string ClassNamePattern { get; set; }

        public string TitlePattern { get; set; }

        public WindowStyles? Styles { get; set; }

        public WindowStylesEx? ExStyles { get; set; }

        public bool? IsForeground { get; set; }

        #endregion

        #region Methods

        internal bool Match(HWNDWrapper window)
        {
            if (window == null)
            {
                throw new ArgumentNullException("window", "Window is required");
            }

            if (this.HWND != null)
            {
                if (window.HWND != this.HWND)
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(this.ProcessNamePattern))
            {
                // An unknown process ID comes back empty and counts as no match. This also holds
                // before the cache's first refresh, when the cache is still empty.
                string processName = processNameCache.GetProcessName(window.ProcessID);
                if (string.IsNullOrEmpty(processName))
                {
                    return false;
                }

                if (this.processNameRegex == null)
                {
                    this.processNameRegex = new Regex(this.ProcessNamePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                }

                if (!this.processNameRegex.IsMatch(processName))
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(this.ClassNamePattern))
            {
                // A null class name is treated as empty, so it fails any class pattern that is
                // set. The title check below works the same way.
                string className = window.ClassName ?? string.Empty;
                if (string.IsNullOrEmpty(className))
                {
                    return false;
                }

                if (this.classNameRegex == null)
                {
                    this.classNameRegex = new Regex(this.ClassNamePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                }

                if (!this.classNameRegex.IsMatch(className))
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(this.TitlePattern))
            {
                string windowText = window.Text ?? string.Empty;
                if (string.IsNullOrEmpty(windowText))
                {
                    return false;
                }

                if (this.titleRegex == null)
                {
                    this.titleRegex = new Regex(this.TitlePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                }

                if (!this.titleRegex.IsMatch(windowText))
                {
                    return false;
                }
            }

            if (this.Styles != null)
            {
                // Every requested bit must be set, and extra bits on the window are ignored. For
                // example, a window with TopMost and other styles matches ExStyles = TopMost,
                // while a window without TopMost fails.
                if ((window.Style & this.Styles.Value) != this.Styles.Value)
                {
                    return false;
                }
            }

            if (this.ExStyles != null)
            {
                if ((window.ExStyle & this.ExStyles.Value) != this.ExStyles.Value)
                {
                    return false;
                }
            }

            if (this.IsForeground != null)
            {
                // A null IsForeground skips this check. False requires a window that is not in the
                // foreground.
                if (window.IsForeground != this.IsForeground.Value)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Maps process IDs to names, rebuilt every RefreshTimeout ms on the timer's thread and
        /// read under the same lock by Match callers.
        /// </summary>
        private class ProcessNameCache
        {
            #region Constants

            private const double RefreshTimeout = 1000;

            #endregion

            #region Fields

            private readonly Timer refreshTimer;

            private readonly Dictionary<int, string> processNames = new Dictionary<int, string>();

            #endregion

            #region Constructors and Destructors

            internal ProcessNameCache()
            {
                // System.Timers.Timer raises Elapsed repeatedly on a thread-pool thread. The
                // dictionary stays empty until the first tick.
                this.refreshTimer = new Timer(RefreshTimeout);
                this.refreshTimer.Elapsed += (s, e) =>
                {
                    // The lock is held for the whole rebuild, so a reader waits rather than seeing
                    // a half-filled map.
                    lock (this.processNames)
                    {
                        // Clearing before refilling drops exited processes and replaces the name
                        // for any reused ID.
                        this.processNames.Clear();
                        foreach (Process process in Process.GetProcesses())
                        {
                            this.processNames.Add(process.Id, process.ProcessName);
                        }
                    }
                };

                this.refreshTimer.Start();
            }

            ~ProcessNameCache()
            {
                this.refreshTimer?.Stop();
                this.refreshTimer?.Dispose();
            }

            #endregion

            #region Methods

            internal string GetProcessName(int processID)
            {
                lock (this.processNames)
                {
                    // An ID not present returns string.Empty rather than throwing.
                    return this.processNames.ContainsKey(processID) ? this.processNames[processID] : string.Empty;
                }
            }

            #endregion
        }
    }
}
