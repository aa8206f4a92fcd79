using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Timers;
using SeldaNix.Windows.Common;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    /// <summary>
    /// BlackListItem
    ///     Represents one single item in the blacklist for WindowTracker
    /// </summary>
    public class BlackListItem
    {
        #region Private Members

        /// <summary>
        /// ProcessNameCache
        ///     Cache data for process names.
        ///     Capturing and releasing a process name is too time consuming,
        ///     therefore this class is created to refresh it periodically
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Timer disposed in the destructor")]
        private class ProcessNameCache
        {
            // Timeout for refreshing the process name cache in milliseconds
            private const double RefreshTimeout = 1000;

            #region Private Members

            /// <summary>
            /// The timer is only created here and is stopped and released by the finalizer, so the
            /// cache lives as long as the static instance that holds it.
            /// </summary>
            private Timer refreshTimer = null;
            private readonly Dictionary<int, string> processNames = new Dictionary<int, string>();

            #endregion // Private Members

            #region Construction
            /// <summary>
            /// Constructor
            /// </summary>
            internal ProcessNameCache()
            {
                refreshTimer = new Timer(RefreshTimeout);
                refreshTimer.Elapsed +=
                    (object sender, ElapsedEventArgs e) =>
                    {
                        // The whole rebuild runs under the lock, so a reader never sees a
                        // half-filled dictionary. It waits for the snapshot to finish instead.
                        lock (processNames)
                        {
                            // The map is rebuilt from scratch each tick, so exited processes drop
                            // out and reused IDs pick up the new name. It can be up to about one
                            // second stale.
                            processNames.Clear();
                            
                            var processes = Process.GetProcesses();
                            foreach(var process in processes)
                            {
                                // Add throws if an ID repeats within one snapshot. On a timer
                                // thread that exception is not seen by any caller.
                                processNames.Add(process.Id, process.ProcessName);
                            }
                        }
                    };

                refreshTimer.Start();
            }

            /// <summary>
            /// Destructor
            /// </summary>
            ~ProcessNameCache()
            {
                // Terminate the timer
                refreshTimer?.Stop();
                refreshTimer?.Dispose();
            }
            #endregion // Construction

            #region Internal Methods

            /// <summary>
            /// GetProcessName
            /// </summary>
            /// <param name="processID">process ID</param>
            /// <returns>Returns the process name</returns>
            internal string GetProcessName(int processID)
            {
                lock (processNames)
                {
                    // An unknown ID, including any window checked before the first tick, yields an
                    // empty string. Match treats an empty name as no match.
                    return processNames.ContainsKey(processID) ? processNames[processID] : string.Empty;
                }
            }

            #endregion // Internal Methods
        }

        // ProcessNameCache instance
        private static ProcessNameCache processNameCache = new ProcessNameCache();

        // Regular expression for matching process name
        private Regex processNameRegex = null;

        // Regular expression for matching class name
        private Regex classNameRegex = null;

        #endregion  // Private Members

        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public BlackListItem()
        {
        }
        #endregion // Construction

        #region Public Members
        
        /// <summary>
        /// HWND
        ///     A specific HWND to be blacklisted 
        /// </summary>
        public IntPtr? HWND { get; set; } = null;

        /// <summary>
        /// ProcessNamePattern
        ///     A regular expression for process name
        /// </summary>
        public string ProcessNamePattern { get; set; } = null;

        /// <summary>
        /// ClassNamePattern
        ///     A regular expression for a window class name
        /// </summary>
        public string ClassNamePattern { get; set; } = null;
        
        /// <summary>
        /// Styles
        ///     Window style
        /// </summary>
        public WindowStyles? Styles { get; set; } = null;

        /// <summary>
        /// ExStyles
        ///     Extended window style
        /// </summary>
        public WindowStylesEx? ExStyles { get; set; } = null;

        /// <summary>
        /// IsForeground
        ///     Window focus indicator.
        ///     True - a window has a focus
        /// </summary>
        public bool? IsForeground { get; set; } = null;

        #endregion // Public Members

        #region Internal Methods

        /// <summary>
        /// Match
        ///     Checks whether the window matches any blacklist item
        /// </summary>
        /// <param name="window">Window object</param>
        /// <returns>Returns true whether the window matches a blacklist item</returns>
        internal bool Match(HWNDWrapper window)
        {
            // Every criterion that is set must hold for the item to match (logical AND). Criteria
            // left null or empty are skipped, so an item with none set matches every window.
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window), "Window is required");
            }

            if (HWND != null)
            {
                if (window.HWND != HWND)
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(ProcessNamePattern))
            {
                // The name comes from the periodic cache, not a live query, so a window from a
                // process started within the last second cannot match by name yet.
                string processName = processNameCache.GetProcessName(window.ProcessID);
                if (string.IsNullOrEmpty(processName))
                {
                    return false;
                }

                // The regex is built on first use from the pattern at that moment. Changing
                // ProcessNamePattern later does not rebuild it.
                if (processNameRegex == null)
                {
                    // The pattern is not anchored, so "explorer" also matches any process name
                    // that contains it, and case is ignored.
                    processNameRegex = new Regex(ProcessNamePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                }

                if (!processNameRegex.IsMatch(processName))
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(ClassNamePattern))
            {
                // A null class name is matched as an empty string, so only patterns that accept an
                // empty string can match it.
                string className = window.ClassName ?? string.Empty;
                if (classNameRegex == null)
                {
                    // As with the process pattern, this is built once, and later changes to
                    // ClassNamePattern are ignored.
                    classNameRegex = new Regex(ClassNamePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                }

                if (!classNameRegex.IsMatch(className))
                {
                    return false;
                }
            }

            // Check HWND style bits
            if (Styles != null)
            {
                // Every bit in Styles must be set on the window. Other bits set on the window do
                // not matter.
                if ((window.Style & Styles.Value) != Styles.Value)
                {
                    return false;
                }
            }

            // Check HWND extended style bits
            if (ExStyles != null)
            {
                if ((window.ExStyle & ExStyles.Value) != ExStyles.Value)
                {
                    return false;
                }
            }

            // Check focus
            if (IsForeground != null)
            {
                // Null means focus is ignored. True or false requires that exact foreground state.
                if (window.IsForeground != IsForeground.Value)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion // Internal Methods
    }
}
