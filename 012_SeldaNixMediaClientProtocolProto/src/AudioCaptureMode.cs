namespace SeldaNix.MediaClient.Protocol.Protobuf {

  /// <summary>
  /// Defines the audio capture mode used on the conference when acquired through the medianet protocol stack.
  /// </summary>
  public enum AudioCaptureMode {
    /// <summary>
    /// When the call is initiated with default or unspecified capture mode, the medianet client
    /// acquires a 'group' capture mode audio token, should that token be unavailable the client attempts to
    /// acquire a 'personal' capture mode audio token. Should this also be unavailable the client falls back
    /// to a 'transparent' capture mode audio token.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("AUDIOCAPTUREMODE_DEFAULT")]
    Default = 0,
    /// <summary>
    /// When the call is initiated indicating the 'personal' capture mode the medianet client
    /// will only acquire a 'personal' audio token. The client will fail to enter the conference should this
    /// token be unobtainable.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("AUDIOCAPTUREMODE_PERSONAL")]
    Personal = 1,
    /// <summary>
    /// When the call is initiated indicating the 'group' capture mode the medianet client
    /// will only acquire a 'group' audio token. The client will fail to enter the conference should this
    /// token be unobtainable.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("AUDIOCAPTUREMODE_GROUP")]
    Group = 2,
    /// <summary>
    /// When the call is initiated indicating the 'transparent' capture mode the medianet
    /// client does not attempt to acquire an audio token. This is used when an external do-everything device
    /// is strapped to (connected to) the medianet client computer.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("AUDIOCAPTUREMODE_TRANSPARENT")]
    Transparent = 3,
  }

}
