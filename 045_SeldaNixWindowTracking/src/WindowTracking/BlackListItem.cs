/*
 * Describes one exclusion rule as a set of optional criteria and tests a native window against
 * them. Unset criteria are ignored, every set one must hold, and the first that fails returns
 * false. Process names come from a shared cache that a timer rebuilds from the running processes
 * each second. Each item compiles its regular expressions on first use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Timers;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.WindowTracking.WindowTracking
{
    public class BlackListItem
    {
        #region Properties

        public IntPtr? HWND { get; set; }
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
                throw new ArgumentNullException(nameof(window), "Window is required");

            if (HWND.HasValue && window.HWND != HWND.Value)
                return false;

            if (!string.IsNullOrEmpty(ProcessNamePattern))
            {
                // The cache is filled only by the timer. Until the first refresh, or for a process
                // started since the last one, the lookup returns empty and this rule does not
                // match.
                string processName = processNameCache.GetProcessName(window.ProcessID);

                if (string.IsNullOrEmpty(processName))
                    return false;

                // The regex is built on the first match that gets this far and is reused
                // afterwards. IsMatch is unanchored, so the pattern can match anywhere in the
                // name, ignoring case.
                if (processNameRegex == null)
                    processNameRegex = new Regex(ProcessNamePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

                if (!processNameRegex.IsMatch(processName))
                    return false;
            }

            if (!string.IsNullOrEmpty(ClassNamePattern))
            {
                string className = window.ClassName ?? string.Empty;

                if (string.IsNullOrEmpty(className))
                    return false;

                if (classNameRegex == null)
                    classNameRegex = new Regex(ClassNamePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

                if (!classNameRegex.IsMatch(className))
                    return false;
            }

            if (!string.IsNullOrEmpty(TitlePattern))
            {
                string title = window.Text ?? string.Empty;

                if (string.IsNullOrEmpty(title))
                    return false;

                if (titleRegex == null)
                    titleRegex = new Regex(TitlePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

                if (!titleRegex.IsMatch(title))
                    return false;
            }

            if (Styles != null)
            {
                // Every bit in Styles must be set on the window, and extra bits are allowed. The
                // same holds for ExStyles below, so a rule asking for WS_EX_TOPMOST also matches a
                // window with WS_EX_TOPMOST | WS_EX_TOOLWINDOW.
                if ((window.Style & Styles.Value) != Styles.Value)
                    return false;
            }

            if (ExStyles != null)
            {
                if ((window.ExStyle & ExStyles.Value) != ExStyles.Value)
                    return false;
            }

            if (IsForeground != null)
            {
                if (window.IsForeground != IsForeground.Value)
                    return false;
            }

            return true;
        }

        #endregion

        #region Private

        private class ProcessNameCache
        {
            private const double RefreshTimeout = 1000.0;    // 1 second

            internal ProcessNameCache()
            {
                refreshTimer = new Timer(RefreshTimeout);

                // Elapsed runs on a pool thread, so the rebuild holds the same lock as
                // GetProcessName. Readers therefore never see a half-cleared dictionary.
                refreshTimer.Elapsed += (s, e) =>
                {
                    lock (processNames)
                    {
                        processNames.Clear();

                        foreach (Process process in Process.GetProcesses())
                        {
                            processNames.Add(process.Id, process.ProcessName);
                        }
                    }
                };

                refreshTimer.Start();
            }

            ~ProcessNameCache()
            {
                refreshTimer?.Stop();
                refreshTimer?.Dispose();
            }

            internal string GetProcessName(int processID)
            {
                lock (processNames)
                {
                    return processNames.ContainsKey(processID) ? processNames[processID] : string.Empty;
                }
            }

            private readonly Timer refreshTimer;
            private readonly Dictionary<int, string> processNames = new Dictionary<int, string>();
        }

        /// <summary>
        /// One static cache, with its timer, is shared by every rule instance.
        /// </summary>
        private static ProcessNameCache processNameCache = new ProcessNameCache();

        private Regex processNameRegex = null;
        private Regex classNameRegex = null;
        private Regex titleRegex = null;

        #endregion
    }
}
