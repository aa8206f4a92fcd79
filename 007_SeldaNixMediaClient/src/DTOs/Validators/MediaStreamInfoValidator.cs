namespace SeldaNix.MediaClient.DTOs.Validators
{
    /// <summary>
    /// Media Stream Info Validator Extensions Class
    /// </summary>
    public static class MediaStreamInfoValidator
    {
        /// <summary>
        /// Extended function to validate media stream info dto
        /// </summary>
        /// <param name="mediaStreamInfo">Media Stream Info Object</param>
        /// <returns>True if valid</returns>
        public static bool IsValid(this MediaStreamInfo mediaStreamInfo)
        {
            // Lets check to see if the media stream info dto object is valid
            if (mediaStreamInfo == null)
            {
                // A null object is reported as invalid rather than throwing, so callers can pass
                // unchecked results straight in.
                return false;
            }

            // Validate other attributes

            // Check stream key
            if (mediaStreamInfo.StreamKey.IsValid() == false)
            {
                // The stream key is checked through its own IsValid extension, so the rule for a
                // valid key lives there and not here.
                return false;
            }

            // Media stream info is valid
            return true;
        }
    }

}
