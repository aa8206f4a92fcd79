namespace SeldaNix.Updater.DTOs
{
    /// <summary>
    /// These values are read by InstallUpdateUtilities after SetSettings. AppShortcut is joined to
    /// the desktop and Start menu folders, and AppUpgradeCode is matched as a substring of
    /// BundleUpgradeCode values.
    /// </summary>
    public sealed class InstallUpdateSettings
    {
        /// <summary>
        /// The application install path
        /// </summary>
        public string AppPath { get; set;}

        /// <summary>
        /// The application name
        /// </summary>
        public string AppName { get; set;}
        /// <summary>
        /// The app shortcut
        /// </summary>
        public string AppShortcut { get; set;}

        /// <summary>
        /// Application data (AppData) folder name
        /// </summary>
        public string AppDataPath { get; set;}

        /// <summary>
        ///     Feed Uri to check for new updates.
        /// </summary>
        public string FeedUri { get; set; }

        /// <summary>
        /// A flag indicating if application requires updating.
        /// </summary>
        public bool IsUpgradeRequired { get; set;}

        /// <summary>
        /// an upgrade code is uniqueness for install bundle
        /// </summary>
        public string AppUpgradeCode { get; set;}
    }
}
