using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The true argument makes the converter write camelCase names, e.g. SendingHijacked becomes
    /// "sendingHijacked". Renaming a member changes the wire text, and reading text with no
    /// matching member fails. None is the first member, so it is the default for an unset value.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ContentShareEventType
    {
        /// <summary>
        /// Undetermined type.
        /// </summary>
        None,

        /// <summary>
        /// Started local receiving of remote content.
        /// </summary>
        ReceivingStarted,

        /// <summary>
        /// Stopped local receiving of remote content.
        /// </summary>
        ReceivingStopped,

        /// <summary>
        /// Started sending of local content.
        /// </summary>
        SendingStarted,

        /// <summary>
        /// Updated sending of local content.
        /// </summary>
        SendingUpdated,

        /// <summary>
        /// Stopped sending of local content.
        /// </summary>
        SendingStopped,

        /// <summary>
        /// Hijacking of content sharing rights has occurred.
        /// </summary>
        SendingHijacked,

        /// <summary>
        /// Content sharing failed.
        /// </summary>
        SendingFailed,

        /// <summary>
        /// Content sharing has been paused.
        /// </summary>
        SendingPaused,

        /// <summary>
        /// Content sharing has been resumed.
        /// </summary>
        SendingResumed,
    }

    /// <summary>
    /// Also sent as camelCase text, e.g. "presenter" or "watcher". None is the default when no role
    /// has been set.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ContentShareParticipantType
    {
        /// <summary>
        /// Undetermined type.
        /// </summary>
        None,

        /// <summary>
        /// Participant that is presenting (sharing screen, etc.) content.
        /// </summary>
        Presenter,

        /// <summary>
        /// Participant that is watching (receiving, etc.) content.
        /// </summary>
        Watcher,
  } /* enum ContentShareParticipantType */
}
