namespace SeldaNix.MediaClient.Protocol.Protobuf.NET
{
    /// <summary>
    /// The version of the protobuf schema in proto/, stated by each peer when a session starts.
    /// Raise it when a message changes on the wire.
    /// </summary>
    public static class ProtocolSchema
    {
        public static System.Version Version { get; } = new System.Version(1, 0, 0, 0);
    }
}
