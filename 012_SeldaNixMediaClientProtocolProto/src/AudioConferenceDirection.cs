namespace SeldaNix.MediaClient.Protocol.Protobuf {

  /// <summary>
  /// Defines the direction of the call setup.
  /// </summary>
  public enum AudioConferenceDirection {
    /// <summary>
    /// Incoming call. In this mode the call is assumed to be established.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("INCOMING")]
    Incoming = 0,
    /// <summary>
    /// Outgoing call. In this mode the call will be initiated.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("OUTGOING")]
    Outgoing = 1,
  }

}
