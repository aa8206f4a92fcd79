using System.Collections.Generic;
using System.Linq;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// A running application that can be shared, with its top-level windows.
    /// </summary>
    public class ApplicationDescriptor
    {
        private readonly List<WindowDescriptor> windows = new List<WindowDescriptor>();

        public ApplicationDescriptor()
        {
        }

        /// <summary>
        /// Copies the application's details, not its windows.
        /// </summary>
        public ApplicationDescriptor(ApplicationDescriptor other)
        {
            Id = other.Id;
            Title = other.Title;
            MainWindowTitle = other.MainWindowTitle;
            MonitorId = other.MonitorId;
            ApplicationIcon = new AppIcon(other.ApplicationIcon);
            ImageName = other.ImageName;
            MainWindowHandle = other.MainWindowHandle;
        }

        /// <summary>
        /// Gets or sets the application id (process id).
        /// </summary>
        public int Id { get; set; }

        public string Title { get; set; }

        public string MainWindowTitle { get; set; }

        /// <summary>
        /// Gets or sets the device name of the monitor that shows the application's main window.
        /// </summary>
        public string MonitorId { get; set; }

        public AppIcon ApplicationIcon { get; set; }

        /// <summary>
        /// Gets or sets the process's image name (without extension).
        /// </summary>
        public string ImageName { get; set; }

        public ulong MainWindowHandle { get; set; }

        /// <summary>
        /// MonitorId, under the name the collaboration code uses.
        /// </summary>
        public string DeviceName { get => MonitorId; set => MonitorId = value; }

        public IReadOnlyList<WindowDescriptor> Windows => windows;

        /// <summary>
        /// Gets the device names of the monitors that show the application's windows.
        /// </summary>
        public IReadOnlyList<string> MonitorIds => windows.Select(window => window.MonitorId).Where(id => id != null).Distinct().ToList();

        public bool WindowsOnMultipleMonitors => MonitorIds.Count > 1;

        public IReadOnlyList<WindowDescriptor> GetWindowsByMonitor(string monitorId) =>
            windows.Where(window => window.MonitorId == monitorId).ToList();

        /// <summary>
        /// Adds a window shown on the monitor <paramref name="monitorId"/>.
        /// </summary>
        public void AddWindow(WindowDescriptor window, string monitorId)
        {
            window.MonitorId = monitorId;
            windows.Add(window);
        }
    }
}
