namespace SeldaNix.MediaClient.DTOs
{
    using System.Diagnostics.CodeAnalysis;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// An enumeration that defines device role(s). See MMDeviceAPI ERole:
    /// https://msdn.microsoft.com/en-us/library/windows/desktop/dd316670%28v=vs.85%29.aspx
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Names match the values used by Win32.")]
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum AudioDeviceRole
    {
        /// <summary>
        /// No defined role for this device.
        /// </summary>
        eNone,

        /// <summary>
        /// Communications device (person-to-person communication).
        /// </summary>
        eCommunication,

        /// <summary>
        /// Console device (person-system sounds).
        /// </summary>
        eConsole,

        /// <summary>
        /// Multimedia device (multimedia audio; e.g. music, movies, narration).
        /// </summary>
        eMultimedia
    }
}
