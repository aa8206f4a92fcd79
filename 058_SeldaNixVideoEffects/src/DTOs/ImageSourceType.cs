namespace SeldaNix.VideoEffects.DTOs
{
    /// <summary>
    /// Defines the image source type.
    /// </summary>
    public enum ImageSourceType
    {
        /// <summary>
        /// Image is sourced from user images path.
        /// </summary>
        UserImage = 0,

        /// <summary>
        /// Image is sourced from the admin sync path.
        /// </summary>
        AdminSyncImage,

        /// <summary>
        /// Image is sourced from the perUser default image path.
        /// </summary>
        PerUserDefaultImage,

        /// <summary>
        /// Image is sourced from the per machine default image path.
        /// </summary>
        PerMachineDefaultImage,

        /// <summary>
        /// Image is sourced from the default image path.
        /// </summary>
        DefaultImage
    }
}
