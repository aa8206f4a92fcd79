/*
 * Exposes the settings of a CoreWebBrowser through the WebControlSettings type without keeping a
 * copy: each overridden property reads or writes coreWebBrowser.Settings on every access. A value
 * set here therefore reaches the browser at once, and a change made on the browser side is seen
 * here on the next read.
 */
using System;
using SeldaNix.WebView.Core;

namespace SeldaNix.WebView.DTOs
{
    /// <summary>
    /// This class is a wrapper around CoreWebBrowser.Settings.
    /// Any changes will reflect back to CoreWebBrowser.Settings.
    /// </summary>
    internal class WebControlSettingsProxy : WebControlSettings
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards; the proxy holds no setting values
        /// of its own.
        /// </summary>
        private readonly CoreWebBrowser coreWebBrowser;

        #region Constructors

        public WebControlSettingsProxy(CoreWebBrowser coreWebBrowser)
        {
            // A null browser throws ArgumentNullException right away, so none of the properties
            // below need a null check.
            this.coreWebBrowser = coreWebBrowser ?? throw new ArgumentNullException("coreWebBrowser");
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Settings is looked up on every get and set, so if the browser replaces its Settings
        /// object, the proxy follows the new one.
        /// </summary>
        public override bool AreDefaultContextMenusEnabled
        {
            get
            {
                return coreWebBrowser.Settings.AreDefaultContextMenusEnabled;
            }
            set
            {
                coreWebBrowser.Settings.AreDefaultContextMenusEnabled = value;
            }
        }

        public override bool AreBrowserAcceleratorKeysEnabled
        {
            get
            {
                return coreWebBrowser.Settings.AreBrowserAcceleratorKeysEnabled;
            }
            set
            {
                coreWebBrowser.Settings.AreBrowserAcceleratorKeysEnabled = value;
            }
        }

        public override bool AreNewWindowsAllowed
        {
            get
            {
                return coreWebBrowser.Settings.AreNewWindowsAllowed;
            }
            set
            {
                coreWebBrowser.Settings.AreNewWindowsAllowed = value;
            }
        }

        public override bool AreHostObjectsAllowed
        {
            get
            {
                return coreWebBrowser.Settings.AreHostObjectsAllowed;
            }
            set
            {
                coreWebBrowser.Settings.AreHostObjectsAllowed = value;
            }
        }

        public override bool AreDropTargetNavigationsEnabled
        {
            get
            {
                return coreWebBrowser.Settings.AreDropTargetNavigationsEnabled;
            }
            set
            {
                coreWebBrowser.Settings.AreDropTargetNavigationsEnabled = value;
            }
        }

        public override bool AreScriptErrorsSuppressed
        {
            get
            {
                return coreWebBrowser.Settings.AreScriptErrorsSuppressed;
            }
            set
            {
                coreWebBrowser.Settings.AreScriptErrorsSuppressed = value;
            }
        }

        /// <summary>
        /// Like the other properties, a write goes straight through to the browser with no
        /// validation and no change notification added here.
        /// </summary>
        public override bool IsScriptEnabled
        {
            get
            {
                return coreWebBrowser.Settings.IsScriptEnabled;
            }
            set
            {
                coreWebBrowser.Settings.IsScriptEnabled = value;
            }
        }

        public override bool IsWebMessageEnabled
        {
            get
            {
                return coreWebBrowser.Settings.IsWebMessageEnabled;
            }
            set
            {
                coreWebBrowser.Settings.IsWebMessageEnabled = value;
            }
        }

        #endregion
    }
}
