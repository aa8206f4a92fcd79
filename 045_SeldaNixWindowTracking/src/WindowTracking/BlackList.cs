/*
 * Keeps one process-wide list of window-matching rules and answers whether a native window should
 * be excluded. The list is seeded with defaults when the singleton is first touched. Each rule
 * ANDs its own criteria in BlackListItem.Match, and Match here ORs the rules, returning on the
 * first that fits. Add and Remove change the shared list in place, so they affect every later
 * Match call.
 */
using System;
using System.Collections.Generic;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.WindowTracking.WindowTracking
{
    public sealed class BlackList
    {
        /// <summary>
        /// Lazy creates the instance, and with it the default rules, on first access.
        /// </summary>
        public static BlackList Instance => LazyInstance.Value;

        private BlackList()
        {
            CreateDefaultBlackList();
        }

        public void Add(BlackListItem item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item), "Item argument is required!");

            blackList.Add(item);
        }

        public void Remove(BlackListItem item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item), "Item argument is required!");

            // BlackListItem does not override equality, so only the exact instance that was added
            // is removed. A separately built item with the same settings is not found and nothing
            // changes.
            blackList.Remove(item);
        }

        public bool Match(HWNDWrapper window)
        {
            if (window == null)
                throw new ArgumentNullException(nameof(window), "Window is required");

            foreach (BlackListItem item in blackList)
            {
                if (item.Match(window))
                    return true;
            }

            return false;
        }

        private void CreateDefaultBlackList()
        {
            // Patterns are unanchored, case-insensitive regular expressions, and "." matches any
            // character. So "SeldaNix" also matches a process named "SeldaNix.MediaClient.Server".
            Add(new BlackListItem
            {
                ProcessNamePattern = "SeldaNix.MediaClient.Server",
                ClassNamePattern   = "SeldaNix.MediaClient.Server.exe"
            });

            // The alternation matches a title containing either name. The window must also carry
            // the topmost extended style and match the process pattern.
            Add(new BlackListItem
            {
                ProcessNamePattern = "SeldaNix",
                TitlePattern       = "BJNBorder|BJNScreenSelectedWindow",
                ExStyles           = WindowStylesEx.WS_EX_TOPMOST
            });

            Add(new BlackListItem
            {
                ClassNamePattern = "AltTabThumbnailWnd"
            });

            Add(new BlackListItem
            {
                ProcessNamePattern = "Lync",
                ClassNamePattern   = "AppSharing_TransparentFrame"
            });

            // IsForeground false limits this rule to windows that are not in the foreground. The
            // same window stops matching once it is brought to the front.
            Add(new BlackListItem
            {
                ProcessNamePattern = "ShellExperienceHost",
                ExStyles           = WindowStylesEx.WS_EX_NOREDIRECTIONBITMAP,
                IsForeground       = false
            });

            Add(new BlackListItem
            {
                ProcessNamePattern = "explorer",
                ClassNamePattern   = "TaskListThumbnailWnd|WorkerW|Progman"
            });

            Add(new BlackListItem
            {
                ProcessNamePattern = "explorer",
                ExStyles           = WindowStylesEx.WS_EX_NOREDIRECTIONBITMAP,
                IsForeground       = false
            });

            Add(new BlackListItem
            {
                ProcessNamePattern = "WWAHost",
                ExStyles           = WindowStylesEx.WS_EX_NOREDIRECTIONBITMAP,
                IsForeground       = false
            });

            Add(new BlackListItem
            {
                ProcessNamePattern = "slack",
                ExStyles           = WindowStylesEx.WS_EX_TOPMOST,
                ClassNamePattern   = "Chrome_WidgetWin_1"
            });

            Add(new BlackListItem
            {
                ProcessNamePattern = "vshost"
            });
        }

        private static readonly Lazy<BlackList> LazyInstance = new Lazy<BlackList>(() => new BlackList());

        private readonly List<BlackListItem> blackList = new List<BlackListItem>();
    }
}
