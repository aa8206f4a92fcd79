using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.Common.Utilities;

namespace SeldaNix.AppUI.Utilities
{
    /// <summary>
    /// The screens content can be shared from, numbered 1, 2... in the order of their device names,
    /// as the overlay windows show them.
    /// </summary>
    public class ScreensInfoSource
    {
        /// <summary>
        /// Gets the screens; empty when the monitors cannot be listed.
        /// </summary>
        public List<ScreenInfo> GetScreensInfoList()
        {
            var screens = new List<ScreenInfo>();
            try
            {
                var number = 1;
                foreach (var monitor in MonitorUtilities.GetMonitors().Where(m => m != null).OrderBy(m => m.DeviceName))
                {
                    screens.Add(new ScreenInfo
                    {
                        DisplayNumber = number.ToString(CultureInfo.InvariantCulture),
                        MonitorNumber = number++,
                        MonitorInfo = monitor
                    });
                }
            }
            catch (Exception)
            {
                // No monitor list (no display API): no screens.
            }

            return screens;
        }

        /// <summary>
        /// Gets the number of the screen with the given device name; a device not listed gets the
        /// number its name ends with (\\.\DISPLAY2 gives 2).
        /// </summary>
        public int GetScreenNumber(string deviceName)
        {
            var screen = GetScreensInfoList().FirstOrDefault(s =>
                string.Equals(s.MonitorInfo.DeviceName, deviceName, StringComparison.OrdinalIgnoreCase));
            return screen?.MonitorNumber ?? MonitorUtilities.ParseMonitorNumber(deviceName);
        }
    }
}
