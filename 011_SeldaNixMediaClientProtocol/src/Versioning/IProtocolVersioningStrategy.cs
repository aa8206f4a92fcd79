using System;

namespace SeldaNix.MediaClient.Protocol.Versioning
{
    /// <summary>
    /// The versions a peer states when a session starts.
    /// </summary>
    public interface IVersionInfo
    {
        Version SchemaVersion { get; }

        Version ProtocolVersion { get; }

        Version AppVersion { get; }
    }

    /// <summary>
    /// Decides whether a remote peer's versions can talk to this one.
    /// </summary>
    public interface IProtocolVersioningStrategy
    {
        IVersionInfo VersionInfo { get; }

        VersionResult IsCompatible(IVersionInfo remoteVersion);
    }

    /// <summary>
    /// Asked when the remote protocol version is older than the local one: true accepts the peer.
    /// </summary>
    public delegate bool CheckVersionCallback(IVersionInfo localVersion, IVersionInfo remoteVersion);

    /// <summary>
    /// The answer to a version request. None means no answer could be given.
    /// </summary>
    public enum VersionResult
    {
        None,
        Accept,
        Decline,
        Defer,
    }
}
