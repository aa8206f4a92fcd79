namespace SeldaNix.MediaClient.DTOs.Factories
{
    /// <summary>
    /// Active Speaker Video Stream Layout Factory: the speaker stream alone, built from the
    /// continuous presence layout's speaker group.
    /// </summary>
    public static class ActiveSpeakerVideoStreamLayoutFactory
    {
        /// <summary>
        /// Creates the active speaker layout for the given quality.
        /// </summary>
        public static VideoStreamLayoutSettings CreateVideoStreamLayoutSettings(VideoQualityIndex videoQualityIndex)
        {
            return new VideoStreamLayoutSettings(nameof(VideoLayoutProfile.ActiveSpeaker), ContinuousPresenceVideoStreamLayoutFactory.DefaultLayoutTag, videoQualityIndex,
                ContinuousPresenceVideoStreamLayoutFactory.CreateVideoStreamParametersCollection(1),
                ContinuousPresenceVideoStreamLayoutFactory.CreateVideoStreamOccupancyGroupCollection(videoQualityIndex, 1));
        }
    }
}
