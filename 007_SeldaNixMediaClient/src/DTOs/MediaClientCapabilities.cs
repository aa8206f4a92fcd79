using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// What the media client can do, as reported when it is initialized.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaClientCapabilities
    {
        /// <summary>
        /// Gets or sets the media session capabilities.
        /// </summary>
        public MediaSessionCapabilities MediaSessionCapabilities { get; set; }

        /// <summary>
        /// Gets or sets the collaboration capabilities.
        /// </summary>
        public CollaborationCapabilities CollaborationCapabilities { get; set; }
    }

    /// <summary>
    /// The attributes a media session requires, by attribute id.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionCapabilities
    {
        /// <summary>
        /// Gets or sets the required attributes.
        /// </summary>
        public Dictionary<int, string> RequiredAttributes { get; set; } = new Dictionary<int, string>();
    }

    /// <summary>
    /// What can be shared and controlled in a meeting.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class CollaborationCapabilities
    {
        public bool CanShareDesktop { get; set; }

        public bool CanShareSystemAudio { get; set; }

        public bool CanShareVideoClip { get; set; }

        public bool CanShareApplications { get; set; }

        public bool CanShareWindows { get; set; }

        public bool CanRemoteDesktopControl { get; set; }
    }
}
