namespace SeldaNix.MediaClient.DTOs.Validators
{
    /// <summary>
    /// MediaStreamTypeValidator Extension Class
    /// </summary>
    public static class MediaStreamTypeValidator
    {
        /// <summary>
        /// Extended function to validate media stream type
        /// </summary>
        /// <param name="value">Media Stream Type</param>
        /// <returns>True if valid</returns>
        public static bool IsValid(this MediaStreamType value)
        {
            // Only these members count as valid. Any other number cast to the enum fails, so
            // a new member must be added here too.
            return value == MediaStreamType.Local ||
                    value == MediaStreamType.Remote ||
                    value == MediaStreamType.Content ||
                    value == MediaStreamType.ContentReflection ||
                    value == MediaStreamType.Device ||
                    value == MediaStreamType.Test ||
                    value == MediaStreamType.Camera ||
                    value == MediaStreamType.ScreenShare ||
                    value == MediaStreamType.ProprietaryApp ||
                    value == MediaStreamType.AudioFilePlayback ||
                    value == MediaStreamType.RemoteDesktopControl ||
                    value == MediaStreamType.ClosedCaption;
        }
    }

}
