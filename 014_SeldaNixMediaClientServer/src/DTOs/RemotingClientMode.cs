namespace SeldaNix.MediaClient.Server.DTOs
{
    /// <summary>
    /// Remoting client mode definition
    /// </summary>
    public enum RemotingClientMode : int
    {
        /// <summary>
        /// Members after Default take the next values in order, Local 1 and Citrix 2; inserting a
        /// member renumbers the ones after it.
        /// </summary>
        Default = 0,
        Local,
        Citrix
    }
}
