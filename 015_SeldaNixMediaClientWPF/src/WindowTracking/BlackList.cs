#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SeldaNix.Windows.Common;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    /// <summary>
    /// BlackList
    ///     Represents a singleton class to hold a list of blacklisted windows
    /// </summary>
    public sealed class BlackList
    {
        #region Construction/Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        private BlackList()
        {
            // The defaults are added once, when the singleton is first created. Items added later
            // through Add come after them in matching order.
            CreateDefaultBlackList();
        }
        #endregion  // Construction/Destruction

        #region Public Members

        /// <summary>
        /// Instance
        ///     An instance pointer of singleton 
        /// </summary>
        public static BlackList Instance => LazyInstance.Value;

        #endregion // Public Members

        #region Public Methods

        /// <summary>
        /// Add
        ///     Add an item to the blacklist 
        /// </summary>
        /// <param name="item">Item to be added</param>
        public void Add(BlackListItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item), "Item argument is required!");
            }

            // The list is not locked and duplicates are allowed. Adding or removing while Match is
            // enumerating on another thread throws.
            blackList.Add(item);
        }

        /// <summary>
        /// Remove
        ///     Remove an item from the blacklist
        /// </summary>
        /// <param name="item">Item to be removed</param>
        public void Remove(BlackListItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item), "Item argument is required!");
            }

            // Removal uses reference equality, because BlackListItem does not override Equals.
            // Only the same instance is removed.
            blackList.Remove(item);
        }

        /// <summary>
        /// Match
        ///     Checks whether the window matches any blacklist item
        /// </summary>
        /// <param name="window">Window object</param>
        /// <returns>Returns true whether the window matches a blacklist item</returns>
        public bool Match(HWNDWrapper window)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window), "Window is required");
            }

            // The first matching item wins. Order only affects speed, because the result is true
            // if any item matches.
            foreach (var item in blackList)
            {
                if (item.Match(window))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion  // Public Methods


        #region Private Members

        /// <summary>
        /// LazyInstance
        ///     Lazy<> template holds the instance of singleton
        /// </summary>
        private static readonly Lazy<BlackList> LazyInstance =
            new Lazy<BlackList>(
                () =>
                {
                    // Lazy<T> defaults to thread-safe publication, so the constructor and the
                    // default list run exactly once.
                    return new BlackList();
                });

        /// <summary>
        /// BlackList
        ///     A collection of blacklisted windows
        /// </summary>
        private readonly List<BlackListItem> blackList = new List<BlackListItem>();

        /// <summary>
        /// CreateDefaultBlackList
        ///     Create a default item for a blacklist
        /// </summary>
        private void CreateDefaultBlackList()
        {
            // MediaClient windows
            Add(
                new BlackListItem
                {
                    ProcessNamePattern = @"SeldaNix.MediaClient.Server",
                    ClassNamePattern = @"SeldaNix.MediaClient.Server.exe"
                });

            // Windows Alt-Tab window
            Add(
                new BlackListItem
                {
                    ClassNamePattern = @"AltTabThumbnailWnd",
                });

            // Lync app sharing window
            Add(
                new BlackListItem
                {
                    ProcessNamePattern = @"Lync",
                    ClassNamePattern = @"AppSharing_TransparentFrame",
                });

            // These shell processes only count as excluded while they use a no-redirection-bitmap
            // window and do not have focus. A focused one of these windows is still treated as
            // covering video.
            Add(
                new BlackListItem
                {
                    ProcessNamePattern = @"ShellExperienceHost",
                    ExStyles = WindowStylesEx.WS_EX_NOREDIRECTIONBITMAP,
                    IsForeground = false
                });

            Add(
                new BlackListItem
                {
                    ProcessNamePattern = @"explorer",
                    ExStyles = WindowStylesEx.WS_EX_NOREDIRECTIONBITMAP,
                    IsForeground = false
                });

            Add(
                new BlackListItem
                {
                    ProcessNamePattern = @"WWAHost",
                    ExStyles = WindowStylesEx.WS_EX_NOREDIRECTIONBITMAP,
                    IsForeground = false
                });

            // Visual Studio
            Add(
                new BlackListItem
                {
                    ProcessNamePattern = @"vshost",
                });

        }

        #endregion  // Private Members
    }
}
