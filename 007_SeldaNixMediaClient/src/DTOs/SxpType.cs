namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The kind of a result on the media client channel, paired with the protocol's SxpType
    /// (SeldaNix.MediaClient.Protocol's ResultAdapter).
    /// </summary>
    public enum SxpType
    {
        Unknown = 0,
    }
}
