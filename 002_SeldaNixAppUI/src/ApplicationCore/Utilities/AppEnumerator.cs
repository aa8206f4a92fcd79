/*
 * Builds the list of shareable running applications by walking the top-level windows with Win32
 * EnumWindows on a thread-pool thread. Windows that pass the filter are grouped by process id: a
 * process's first such window creates its ApplicationDescriptor from the Process, its file version
 * info and the executable's icon, and each passing window is added with its monitor. The
 * dictionary is local to one call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.Common.Utilities;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.ApplicationCore.Utilities
{
    /// <summary>
    /// Lists the running applications that can be shared: those with visible, titled, unowned
    /// top-level windows, each with its windows and icon.
    /// </summary>
    public static class AppEnumerator
    {
        /// <summary>
        /// Index of the extended window style for GetWindowLong; WS_EX_TOOLWINDOW marks floating
        /// tool windows, and GW_OWNER asks GetWindow for a window's owner.
        /// </summary>
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_TOOLWINDOW = 0x80;
        private const uint GW_OWNER = 4;

        private delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr data);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr data);

        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hwnd, uint command);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hwnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hwnd, out uint processId);

        /// <summary>
        /// Gets the shareable applications, keyed by their id (process id).
        /// </summary>
        public static Task<Dictionary<int, ApplicationDescriptor>> GetApplications(ILogger logger)
        {
            // EnumWindows runs its callback synchronously on the calling thread, so the whole
            // walk, including process and icon lookups, is moved off the caller's thread.
            return Task.Run(() =>
            {
                var applications = new Dictionary<int, ApplicationDescriptor>();
                EnumWindows((hwnd, data) =>
                {
                    // Errors are caught per window, such as a process that exited before
                    // GetProcessById; the window is logged and skipped, and returning true keeps
                    // the enumeration going.
                    try
                    {
                        AddWindow(applications, hwnd);
                    }
                    catch (Exception ex)
                    {
                        logger?.Warn($"Failed to describe window {hwnd} - {ex.Message}");
                    }

                    return true;
                }, IntPtr.Zero);
                return applications;
            });
        }

        private static void AddWindow(Dictionary<int, ApplicationDescriptor> applications, IntPtr hwnd)
        {
            // Keeps only windows a user sees as an application: hidden windows, owned ones such as
            // dialogs, and tool windows are skipped.
            if (!IsWindowVisible(hwnd)
                || GetWindow(hwnd, GW_OWNER) != IntPtr.Zero
                || (GetWindowLong(hwnd, GWL_EXSTYLE) & WS_EX_TOOLWINDOW) != 0)
            {
                return;
            }

            var title = new StringBuilder(512);
            // The buffer holds 511 characters plus the terminator, so longer titles are cut; a
            // zero return means no title, and untitled windows are skipped.
            if (GetWindowText(hwnd, title, title.Capacity) == 0)
            {
                return;
            }

            GetWindowThreadProcessId(hwnd, out uint processId);
            var id = (int)processId;
            if (!applications.TryGetValue(id, out var application))
            {
                using (var process = Process.GetProcessById(id))
                {
                    string path = null;
                    try
                    {
                        path = process.MainModule?.FileName;
                    }
                    catch (Exception)
                    {
                        // Another user's or an elevated process: no path, no icon.
                    }

                    // The file description is the friendlier title; with no path or an empty
                    // description the title falls back to the process name.
                    var description = path == null ? null : FileVersionInfo.GetVersionInfo(path).FileDescription;
                    application = new ApplicationDescriptor
                    {
                        Id = id,
                        Title = string.IsNullOrWhiteSpace(description) ? process.ProcessName : description,
                        MainWindowTitle = process.MainWindowTitle,
                        ImageName = process.ProcessName,
                        MainWindowHandle = (ulong)process.MainWindowHandle.ToInt64(),
                        MonitorId = MonitorUtilities.GetMonitorFromHandle(process.MainWindowHandle)?.DeviceName,
                        ApplicationIcon = new AppIcon(GetIconBase64(path))
                    };
                }

                applications[id] = application;
            }

            // The application's monitor comes from its main window; when that gave no device name,
            // the first listed window's monitor is taken instead.
            var monitorId = MonitorUtilities.GetMonitorFromHandle(hwnd)?.DeviceName;
            application.MonitorId = application.MonitorId ?? monitorId;
            application.AddWindow(new WindowDescriptor
            {
                Handle = (ulong)hwnd.ToInt64(),
                Title = title.ToString(),
                ApplicationId = id,
                ApplicationName = application.Title,
                ApplicationIcon = application.ApplicationIcon
            }, monitorId);
        }

        private static string GetIconBase64(string path)
        {
            if (path == null)
            {
                return null;
            }

            // ExtractAssociatedIcon may give null, and a using over null is allowed, so the bitmap
            // check below returns null; otherwise the icon is encoded as PNG and then base64.
            using (var icon = Icon.ExtractAssociatedIcon(path))
            using (var bitmap = icon?.ToBitmap())
            using (var stream = new MemoryStream())
            {
                if (bitmap == null)
                {
                    return null;
                }

                bitmap.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
