using System;
using System.Reflection;

namespace SeldaNix.MediaClient.Protocol.Versioning
{
    /// <summary>
    /// The default implementation of <see cref="IProtocolVersioningStrategy"/>.
    /// </summary>
    public class DefaultProtocolVersioningStrategy : IProtocolVersioningStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultProtocolVersioningStrategy" /> class.
        /// </summary>
        public DefaultProtocolVersioningStrategy()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultProtocolVersioningStrategy" /> class.
        /// </summary>
        /// <param name="checkVersionCallback">The check version callback.</param>
        public DefaultProtocolVersioningStrategy(CheckVersionCallback checkVersionCallback)
            : this(checkVersionCallback, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultProtocolVersioningStrategy" /> class.
        /// </summary>
        /// <param name="checkVersionCallback">The check version callback.</param>
        /// <param name="versionInfo">The version information.</param>
        public DefaultProtocolVersioningStrategy(CheckVersionCallback checkVersionCallback, IVersionInfo versionInfo)
        {
            this.CheckVersionCallback = checkVersionCallback;
            this.VersionInfo = versionInfo ?? new VersionInfo
            {
                SchemaVersion = Protobuf.NET.ProtocolSchema.Version,
                ProtocolVersion = CurrentProtocolVersion,
                AppVersion = Assembly.GetEntryAssembly()?.GetName().Version
            };
        }

        /// <summary>
        /// Gets the local client version info.
        /// </summary>
        public IVersionInfo VersionInfo { get; }

        /// <summary>
        /// Gets the callback used to check if remote version is compatible.
        /// </summary>
        public CheckVersionCallback CheckVersionCallback { get; }

        //===========================================================================================
        // IProtocolVersioningStrategy
        //===========================================================================================

        /// <summary>
        /// Determines if the specified remote version is compatible.
        /// </summary>
        /// <param name="remoteVersion">The remote version.</param>
        /// <returns>
        /// Returns a result determining if local and remote version negotiation can continue.
        /// </returns>
        public VersionResult IsCompatible(IVersionInfo remoteVersion)
        {
            if (remoteVersion == null)
            {
                throw new ArgumentNullException(nameof(remoteVersion), "RemoteVersion argument is required!");
            }

            // Equal protocol versions always pass, and the callback is not consulted.
            if (this.VersionInfo.ProtocolVersion == remoteVersion.ProtocolVersion)
            {
                return VersionResult.Accept;
            }

            // A newer remote protocol is not judged here. Defer leaves the decision to the other
            // side, which knows the newer rules.
            if (this.VersionInfo.ProtocolVersion < remoteVersion.ProtocolVersion)
            {
                return VersionResult.Defer;
            }

            // Only reached when the local protocol is newer than the remote one. The callback may
            // veto an older peer; with no callback the older peer is accepted.
            if (this.CheckVersionCallback != null)
            {
                if (!this.CheckVersionCallback(this.VersionInfo, remoteVersion))
                {
                    return VersionResult.Decline;
                }

                return VersionResult.Accept;
            }

            // No callback is set, so an older remote protocol is accepted by default.
            return VersionResult.Accept;
        }

        //===========================================================================================
        // Data Members
        //===========================================================================================

        private static readonly Version CurrentProtocolVersion = new Version(1, 0, 0, 0);
    }
}
