namespace SeldaNix.MediaClient.DTOs.Factories
{
    /// <summary>
    /// Filmstrip Video Stream Layout Factory: the speaker stream over a strip of thumbnails, built
    /// from the continuous presence layout's speaker and thumbnail groups.
    /// </summary>
    public static class FilmstripVideoStreamLayoutFactory
    {
        /// <summary>
        /// Creates the filmstrip layout for the given quality and stream count.
        /// </summary>
        public static VideoStreamLayoutSettings CreateVideoStreamLayoutSettings(VideoQualityIndex videoQualityIndex, uint streamCount)
        {
            return new VideoStreamLayoutSettings(nameof(VideoLayoutProfile.Filmstrip), ContinuousPresenceVideoStreamLayoutFactory.DefaultLayoutTag, videoQualityIndex,
                ContinuousPresenceVideoStreamLayoutFactory.CreateVideoStreamParametersCollection(streamCount),
                ContinuousPresenceVideoStreamLayoutFactory.CreateVideoStreamOccupancyGroupCollection(videoQualityIndex, streamCount));
        }
    }
}
