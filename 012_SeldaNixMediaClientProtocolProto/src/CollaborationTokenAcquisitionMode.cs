namespace SeldaNix.MediaClient.Protocol.Protobuf {

  /// <summary>
  /// Defines the mode of acquiring a collaboration token.
  /// </summary>
  public enum CollaborationTokenAcquisitionMode {
    /// <summary>
    /// No acquisition has taken place.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("COLLABORATIONTOKENACQUISITIONMODE_NONE")]
    None = 0,
    /// <summary>
    /// The token has been solicited. The client asked for it.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("COLLABORATIONTOKENACQUISITIONMODE_SOLICITED")]
    Solicited = 1,
    /// <summary>
    /// The token has not been solicited. This indicates that another client has a token and has
    /// granted it to this client in order to share presentation.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("COLLABORATIONTOKENACQUISITIONMODE_UNSOLICITED")]
    Unsolicited = 2,
  }

}
