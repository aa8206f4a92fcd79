namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// What a media layout item shows (the view models of the media layout, and the protocol's
    /// MediaLayoutItemType on the wire).
    /// </summary>
    public enum MediaLayoutItemType
    {
        None = 0,
        VideoStream = 1,
        AudioOnly = 2,
        SuspendedVideo = 3,
    }
}
