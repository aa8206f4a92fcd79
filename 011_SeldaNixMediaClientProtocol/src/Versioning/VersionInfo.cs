using System;

namespace SeldaNix.MediaClient.Protocol.Versioning
{
    /// <summary>
    /// Concrete implementation of <see cref="IVersionInfo"/>.
    /// </summary>
    public class VersionInfo : IVersionInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VersionInfo" /> class.
        /// </summary>
        public VersionInfo() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionInfo" /> class.
        /// </summary>
        /// <param name="schemaVersion">The local schema version.</param>
        /// <param name="protocolVersion">The local protocol version.</param>
        /// <param name="appVersion">The local application version.</param>
        public VersionInfo(Version schemaVersion, Version protocolVersion, Version appVersion)
        {
            // Any argument may be null; no validation is done here.
            this.SchemaVersion = schemaVersion;
            this.ProtocolVersion = protocolVersion;
            this.AppVersion = appVersion;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionInfo" /> class.
        /// </summary>
        /// <param name="versionInfo">The version information.</param>
        public VersionInfo(IVersionInfo versionInfo)
        {
            // Copies the three values into a new instance, so later changes to the source object
            // do not affect this copy.
            if (versionInfo == null)
            {
                throw new ArgumentNullException(nameof(versionInfo), "VersionInfo argument is required!");
            }

            this.SchemaVersion = versionInfo.SchemaVersion;
            this.ProtocolVersion = versionInfo.ProtocolVersion;
            this.AppVersion = versionInfo.AppVersion;
        }

        /// <summary>
        /// Gets or sets the local schema version.
        /// </summary>
        public Version SchemaVersion { get; set; }

        /// <summary>
        /// Gets or sets the local protocol version.
        /// </summary>
        public Version ProtocolVersion { get; set; }

        /// <summary>
        /// Gets or sets the local application version.
        /// </summary>
        public Version AppVersion { get; set; }
    }
}
