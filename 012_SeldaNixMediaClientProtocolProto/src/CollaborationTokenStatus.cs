namespace SeldaNix.MediaClient.Protocol.Protobuf {

  /// <summary>
  /// Defines status of a collaboration token.
  /// </summary>
  public enum CollaborationTokenStatus {
    /// <summary>
    /// The token is not acquired.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("COLLABORATIONTOKENSTATUS_NONE")]
    None = 0,
    /// <summary>
    /// The token has been granted.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("COLLABORATIONTOKENSTATUS_GRANTED")]
    Granted = 1,
    /// <summary>
    /// The token has been denied.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("COLLABORATIONTOKENSTATUS_DENIED")]
    Denied = 2,
    /// <summary>
    /// The token has been released.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("COLLABORATIONTOKENSTATUS_RELEASED")]
    Released = 3,
    /// <summary>
    /// The token has been revoked.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("COLLABORATIONTOKENSTATUS_REVOKED")]
    Revoked = 4,
    /// <summary>
    /// The token was cancelled.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("COLLABORATIONTOKENSTATUS_CANCELLED")]
    Cancelled = 5,
    /// <summary>
    /// The token acquisition resulted in a failure.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("COLLABORATIONTOKENSTATUS_FAILURE")]
    Failure = 6,
  }

}
