namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// A top-level window that can be shared, with the application that owns it.
    /// </summary>
    public class WindowDescriptor
    {
        /// <summary>
        /// Gets or sets the window handle.
        /// </summary>
        public ulong Handle { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the device name of the monitor that shows the window.
        /// </summary>
        public string MonitorId { get; set; }

        /// <summary>
        /// MonitorId, under the name the collaboration code uses.
        /// </summary>
        public string DeviceName { get => MonitorId; set => MonitorId = value; }

        /// <summary>
        /// Gets or sets the id (process id) of the owning application.
        /// </summary>
        public int ApplicationId { get; set; }

        public string ApplicationName { get; set; }

        public AppIcon ApplicationIcon { get; set; }
    }
}
