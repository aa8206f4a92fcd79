/*
 * Groups a display's number, as text and as an int, with its MonitorInfo and an app-list flag.
 */
using SeldaNix.Common.Utilities;

namespace SeldaNix.AppUI.DTOs.ContentSharing
{
    public class ScreenInfo
    {
        public string DisplayNumber { get; set; }

        public MonitorInfo MonitorInfo { get; set; }

        public bool ShowAppList { get; set; }

        /// <summary>
        /// DisplayNumber as a number.
        /// </summary>
        public int MonitorNumber { get; set; }
    }
}
