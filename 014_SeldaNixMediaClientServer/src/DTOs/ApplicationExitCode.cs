namespace SeldaNix.MediaClient.Server.DTOs
{
    /// <summary>
    /// Definition of possible Application termination codes
    /// </summary>
    public enum ApplicationExitCode : int
    {
        /// <summary>
        /// Values are process exit codes, so existing numbers must not change.
        /// </summary>
        Normal = 0,
        ApplicationLaunchCheckFailure = 1,
        UnhandledException = 100,
        ShutdownRequested = 8889
    }
}
