namespace SeldaNix.Config
{
    /// <summary>
    ///  Installer/updater configuration
    /// </summary>
    internal class InstallUpdateConfiguration
    {
        /// <summary>
        /// App upgrade code
        /// </summary>
        public const string AppUpgradeCode = "{46113380-F9B9-4D59-BBF7-39333B26960A}";
    }
}
