namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The kind of a result on the media client channel, paired with the protocol's SxpType
    /// (added for SeldaNix.MediaClient.Protocol's ResultAdapter, issue 9).
    /// </summary>
    public enum SxpType
    {
        Unknown = 0,
    }
}
