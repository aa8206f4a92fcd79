/*
 * Reports machine, user and session details and forwards the Windows system events under its own
 * events, with itself as sender. The constructor subscribes to the static SystemEvents and Dispose
 * unsubscribes, so a manager that is never disposed stays referenced by those static events. The
 * session flags are updated by the private handlers before each event is raised, so subscribers
 * that read them see the new state. The proxy properties read the current user's Internet Settings
 * on every get, while the admin and UAC checks catch failures and return false.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Native;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Windows.Common.DTO;

namespace SeldaNix.ApplicationCore.Managers
{
    /// <summary>
    /// Reads the machine, user and session details and relays the system events; the session state
    /// follows the session events from the moment the manager is created.
    /// </summary>
    public class SystemManager : ISystemManager, IDisposable
    {
        private readonly ILogger logger = new LazyLogger<SystemManager>();
        /// <summary>
        /// Set on the first Dispose so that later calls do nothing.
        /// </summary>
        private bool disposedValue;

        public SystemManager()
        {
            SystemEvents.SessionSwitch += OnSessionSwitch;
            SystemEvents.SessionEnding += OnSessionEnding;
            SystemEvents.SessionEnded += OnSessionEnded;
            SystemEvents.DisplaySettingsChanging += OnDisplaySettingsChanging;
            SystemEvents.DisplaySettingsChanged += OnDisplaySettingsChanged;
            SystemEvents.PowerModeChanged += OnPowerModeChanged;
        }

        public event EventHandler<SessionSwitchEventArgs> SessionSwitched;

        public event EventHandler<SessionEndingEventArgs> SessionEnding;

        public event EventHandler<SessionEndedEventArgs> SessionEnded;

        public event EventHandler DisplaySettingsChanging;

        public event EventHandler DisplaySettingsChanged;

        public event EventHandler<PowerModeChangedEventArgs> PowerModeChanged;

        public string MachineName => SystemDetails.MachineName;

        public string UserDomainName => SystemDetails.UserDomainName;

        public string UserName => SystemDetails.UserName;

        public string FriendlyUserName => SystemDetails.FriendlyUserName;

        public OperatingSystemInfo OSVersion => SystemDetails.OSVersion;

        public Collection<DotNetVersion> DotNetVersions => SystemDetails.DotNetVersions;

        public Version CLRVersion => SystemDetails.CLRVersion;

        public int ProcessorCount => Environment.ProcessorCount;

        public long MemoryUsage
        {
            get
            {
                // The Process object is disposed right after the read, so each get takes a fresh
                // working-set figure in bytes.
                using (var process = Process.GetCurrentProcess())
                {
                    return process.WorkingSet64;
                }
            }
        }

        public string StackTrace => Environment.StackTrace;

        public bool IsSessionLocked { get; private set; }

        public bool IsSessionEnding { get; private set; }

        public bool IsSessionEnded { get; private set; }

        public bool IsInternetProxyEnabled => ReadProxyEnabled();

        public bool IsInternetProxyEnabledWithNoLocalOverride
        {
            get
            {
                // With no proxy enabled there is nothing to bypass, so the override list is not
                // read.
                if (!ReadProxyEnabled())
                {
                    return false;
                }

                // A missing value or one without the <local> token, matched case-insensitively,
                // counts as no local override; e.g. "intranet;<Local>" gives false and "intranet"
                // gives true.
                string proxyOverride = ReadInternetSetting("ProxyOverride") as string;
                return proxyOverride == null || proxyOverride.IndexOf("<local>", StringComparison.OrdinalIgnoreCase) < 0;
            }
        }

        public bool IsUserAdmin
        {
            get
            {
                try
                {
                    using (var identity = WindowsIdentity.GetCurrent())
                    {
                        return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure to get the identity or test its role reports the user as not an
                    // administrator.
                    logger.Warn($"Unable to read the user's role - {ex.Message}");
                    return false;
                }
            }
        }

        public bool IsUacEnabled
        {
            get
            {
                try
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System"))
                    {
                        // A missing key, or a value that is not an integer, counts as disabled;
                        // only a non-zero EnableLUA counts as enabled.
                        return key?.GetValue("EnableLUA") is int enabled && enabled != 0;
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn($"Unable to read the UAC setting - {ex.Message}");
                    return false;
                }
            }
        }

        public bool SaveImageToClipboard(string base64Content)
        {
            try
            {
                var image = new BitmapImage();
                // Malformed or null base64 makes Convert.FromBase64String throw, which lands in
                // the catch and gives false.
                using (var stream = new MemoryStream(Convert.FromBase64String(base64Content)))
                {
                    image.BeginInit();
                    // OnLoad makes EndInit read the whole stream, so the image stays usable after
                    // the using block disposes the stream.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = stream;
                    image.EndInit();
                }

                // WPF's Clipboard needs an STA thread; from any other thread this throws and the
                // method returns false.
                Clipboard.SetImage(image);
                return true;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to save the image to the clipboard - {ex.Message}");
                return false;
            }
        }

        public string GetEnvironmentVariable(string variable)
        {
            // Blank names give null instead of reaching Environment, which throws on null; the
            // one-argument call reads the process environment.
            return string.IsNullOrWhiteSpace(variable) ? null : Environment.GetEnvironmentVariable(variable);
        }

        public bool SetEnvironmentVariable(string variable, string value)
        {
            if (string.IsNullOrWhiteSpace(variable))
            {
                return false;
            }

            // This sets the variable for the current process only, and a null or empty value
            // removes it.
            Environment.SetEnvironmentVariable(variable, value);
            return true;
        }

        /// <summary>
        /// The base implementation handles no command and returns null; being virtual, a subclass
        /// can override it.
        /// </summary>
        public virtual object SendCommand(string command, object commandParameter)
        {
            return default;
        }

        public bool OpenEmojiPicker(TimeSpan delay)
        {
            // The emoji panel (Windows key and period) came with the Fall Creators release.
            var osInfo = OSVersion;
            // Requires Windows 10 with a release id at or above FallCreators; when the OS details
            // are unknown it also returns false.
            if (osInfo == null || osInfo.Version.Major < 10 || osInfo.ReleaseId < (int)OSReleaseMoniker.FallCreators)
            {
                return false;
            }

            // The keys are sent in a thread-pool continuation once the delay ends, and true is
            // returned at once without waiting for them.
            Task.Delay(delay).ContinueWith(_ => NativeMethods.SendEmojiPickerKeys());
            return true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposedValue)
            {
                return;
            }

            // The flag is set before the handlers are removed, and the disposing argument is not
            // read, so unsubscribing happens on either path.
            disposedValue = true;
            SystemEvents.SessionSwitch -= OnSessionSwitch;
            SystemEvents.SessionEnding -= OnSessionEnding;
            SystemEvents.SessionEnded -= OnSessionEnded;
            SystemEvents.DisplaySettingsChanging -= OnDisplaySettingsChanging;
            SystemEvents.DisplaySettingsChanged -= OnDisplaySettingsChanged;
            SystemEvents.PowerModeChanged -= OnPowerModeChanged;
        }

        private static bool ReadProxyEnabled()
        {
            // Only a non-zero integer ProxyEnable counts as on; a missing value or one of another
            // type counts as off.
            return ReadInternetSetting("ProxyEnable") is int enabled && enabled != 0;
        }

        private static object ReadInternetSetting(string name)
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings"))
                {
                    return key?.GetValue(name);
                }
            }
            catch
            {
                // Registry failures read as a missing value, so callers see no proxy and no
                // override list.
                return null;
            }
        }

        private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            // Only lock and unlock change the flag; other reasons such as logon or remote connect
            // leave it as it was, and the event is still forwarded.
            if (e.Reason == SessionSwitchReason.SessionLock)
            {
                IsSessionLocked = true;
            }
            else if (e.Reason == SessionSwitchReason.SessionUnlock)
            {
                IsSessionLocked = false;
            }

            SessionSwitched?.Invoke(this, e);
        }

        private void OnSessionEnding(object sender, SessionEndingEventArgs e)
        {
            // Set before subscribers run so that they see the ending state.
            IsSessionEnding = true;
            SessionEnding?.Invoke(this, e);
        }

        private void OnSessionEnded(object sender, SessionEndedEventArgs e)
        {
            // The ending flag is cleared as the session moves to ended.
            IsSessionEnding = false;
            IsSessionEnded = true;
            SessionEnded?.Invoke(this, e);
        }

        /// <summary>
        /// Display and power events carry no state here and are forwarded unchanged, with this
        /// manager as sender.
        /// </summary>
        private void OnDisplaySettingsChanging(object sender, EventArgs e) => DisplaySettingsChanging?.Invoke(this, e);

        private void OnDisplaySettingsChanged(object sender, EventArgs e) => DisplaySettingsChanged?.Invoke(this, e);

        private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e) => PowerModeChanged?.Invoke(this, e);
    }
}
