using System;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using SeldaNix.Windows.Common.DTO;

namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// Details of the machine, the user and the session, and the system events.
    /// </summary>
    public interface ISystemManager
    {
        event EventHandler<SessionSwitchEventArgs> SessionSwitched;

        event EventHandler<SessionEndingEventArgs> SessionEnding;

        event EventHandler<SessionEndedEventArgs> SessionEnded;

        event EventHandler DisplaySettingsChanging;

        event EventHandler DisplaySettingsChanged;

        event EventHandler<PowerModeChangedEventArgs> PowerModeChanged;

        string MachineName { get; }

        string UserDomainName { get; }

        string UserName { get; }

        string FriendlyUserName { get; }

        OperatingSystemInfo OSVersion { get; }

        Collection<DotNetVersion> DotNetVersions { get; }

        Version CLRVersion { get; }

        int ProcessorCount { get; }

        /// <summary>
        /// The bytes of physical memory the process uses.
        /// </summary>
        long MemoryUsage { get; }

        string StackTrace { get; }

        bool IsSessionLocked { get; }

        bool IsSessionEnding { get; }

        bool IsSessionEnded { get; }

        bool IsInternetProxyEnabled { get; }

        /// <summary>
        /// True when a proxy is enabled and local addresses are not set to bypass it.
        /// </summary>
        bool IsInternetProxyEnabledWithNoLocalOverride { get; }

        bool IsUserAdmin { get; }

        bool IsUacEnabled { get; }

        bool SaveImageToClipboard(string base64Content);

        string GetEnvironmentVariable(string variable);

        bool SetEnvironmentVariable(string variable, string value);

        object SendCommand(string command, object commandParameter);

        /// <summary>
        /// Opens the system emoji picker after the delay; false when the system has none.
        /// </summary>
        bool OpenEmojiPicker(TimeSpan delay);
    }
}
