namespace SeldaNix.Detector.TrayMenu
{
    /// <summary>
    /// Access data of a connected calendar service
    /// </summary>
    public class CalendarAccessInfo
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        /// <summary>
        /// ExpiresIn and LastRefreshTime are stored as read, 0 when absent.
        /// </summary>
        public long ExpiresIn { get; set; }
        public string TokenType { get; set; }
        public long LastRefreshTime { get; set; }
    }
}
