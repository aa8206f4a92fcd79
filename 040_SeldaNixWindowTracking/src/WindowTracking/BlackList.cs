/*
 * Holds one process-wide list of window filters and reports whether a window matches any of them.
 * The single instance is built on the first access to Instance and is seeded with the default
 * filters in its constructor. Callers can then add or remove filters. Match walks the filters in
 * insertion order and stops at the first one whose criteria all hold.
 */
namespace SeldaNix.WindowTracking.WindowTracking
{
    using System;
    using System.Collections.Generic;
    using SeldaNix.MediaClient.Utilities;

    /// <summary>
    /// Represents the list of windows which should be skipped when window calculations are performed.
    /// </summary>
    public sealed class BlackList
    {
        #region Static Fields

        /// <summary>
        /// Lazy&lt;T&gt; uses thread-safe initialization by default, so concurrent first reads of
        /// Instance still build only one list.
        /// </summary>
        private static readonly Lazy<BlackList> LazyInstance = new Lazy<BlackList>(() =>
        {
            return new BlackList();
        });

        #endregion

        #region Fields

        private readonly List<BlackListItem> blackList = new List<BlackListItem>();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The private constructor keeps Instance as the only way to reach a list, and that list
        /// always starts with the defaults.
        /// </summary>
        private BlackList()
        {
            this.CreateDefaultBlackList();
        }

        #endregion

        #region Public Properties

        public static BlackList Instance
        {
            get
            {
                return LazyInstance.Value;
            }
        }

        #endregion

        #region Public Methods and Operators

        public void Add(BlackListItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "Item argument is required!");
            }

            this.blackList.Add(item);
        }

        /// <summary>
        /// List.Remove compares with Equals, and BlackListItem keeps reference equality. So only
        /// the same instance that was added is removed. An item that is not in the list is ignored.
        /// </summary>
        public void Remove(BlackListItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "Item argument is required!");
            }

            this.blackList.Remove(item);
        }

        public bool Match(HWNDWrapper window)
        {
            if (window == null)
            {
                throw new ArgumentNullException("window", "Window is required");
            }

            // An empty list yields false, so no window is skipped.
            foreach (BlackListItem item in this.blackList)
            {
                if (item.Match(window))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each pattern is a case-insensitive regex and is not anchored. So "explorer" matches any
        /// process name that contains it, and "|" separates alternatives such as the three class
        /// names below. Criteria left unset are not checked. An item with only a process pattern,
        /// like the last one, therefore skips every window of a matching process. IsForeground =
        /// false limits an item to windows that are not in the foreground.
        /// </summary>
        private void CreateDefaultBlackList()
        {
            // Media Server
            this.Add(
                new BlackListItem()
                    {
                        ProcessNamePattern = "SeldaNix.MediaClient.Server", ClassNamePattern = "SeldaNix.MediaClient.Server.exe"
                    });

            // Seldanix app screen selection border
            this.Add(
                new BlackListItem()
                    {
                        ProcessNamePattern = "SeldaNix", 
                        TitlePattern = "BJNBorder|BJNScreenSelectedWindow", 
                        ExStyles = WindowStylesEx.TopMost
                    });

            // Alt+Tab popup
            this.Add(new BlackListItem() { ClassNamePattern = "AltTabThumbnailWnd" });

            // Lync border
            this.Add(new BlackListItem() { ProcessNamePattern = "Lync", ClassNamePattern = "AppSharing_TransparentFrame" });

            // Windows alt-tab tray
            this.Add(
                new BlackListItem()
                    {
                        ProcessNamePattern = "ShellExperienceHost", 
                        ExStyles = WindowStylesEx.NoRedirectionBitmap, 
                        IsForeground = false
                    });

            // Windows taskbar thumbnail window and desktop windows
            this.Add(new BlackListItem() { ProcessNamePattern = "explorer", ClassNamePattern = "TaskListThumbnailWnd|WorkerW|Progman" });

            // Windows Explorer
            this.Add(
                new BlackListItem()
                    {
                        ProcessNamePattern = "explorer", 
                        ExStyles = WindowStylesEx.NoRedirectionBitmap, 
                        IsForeground = false
                    });

            // Windows Apps host process which hosts apps like cortana
            this.Add(
                new BlackListItem()
                    {
                        ProcessNamePattern = "WWAHost", 
                        ExStyles = WindowStylesEx.NoRedirectionBitmap, 
                        IsForeground = false
                    });

            // Slack
            this.Add(
                new BlackListItem()
                    {
                        ProcessNamePattern = "slack", 
                        ExStyles = WindowStylesEx.TopMost, 
                        ClassNamePattern = "Chrome_WidgetWin_1"
                    });

            // Visual Studio host app
            this.Add(new BlackListItem() { ProcessNamePattern = "vshost" });
        }

        #endregion
    }
}
