namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// A participant's profile image as script code hands it to the meeting widget (the self image and
    /// each visual participant's image); the widget carries it as it is, and drops it when profile
    /// pictures are not shown.
    /// </summary>
    public class ImageInfo
    {
    }
}
