namespace SeldaNix.MediaClient.DTOs.Builders
{
    /// <summary>
    /// A C# implementation of the BuilderPattern to initialize a <see cref="MediaSessionConnectSettings"/>
    /// </summary>
    public sealed class MediaSessionConnectSettingsBuilder
    {
        /// <summary>
        /// Sets the numeric meeting id; null becomes empty.
        /// </summary>
        public void SetMeetingId(string value) => settings.MeetingId = value ?? string.Empty;

        /// <summary>
        /// Sets the meeting guid; null becomes empty.
        /// </summary>
        public void SetMeetingGuid(string value) => settings.MeetingGuid = value ?? string.Empty;

        /// <summary>
        /// Sets the meeting uri (the pairing code); null becomes empty.
        /// </summary>
        public void SetMeetingUri(string value) => settings.MeetingUri = value ?? string.Empty;

        /// <summary>
        /// Sets the SIP server address; null becomes empty.
        /// </summary>
        public void SetSipIpAddress(string value) => settings.SipIpAddress = value ?? string.Empty;

        public void SetTurnServerSettings(TurnServerSettings value) => settings.TurnServerSettings = value;

        public void SetMeetingParticipant(MeetingParticipant value) => settings.MeetingParticipant = value;

        public void SetMeetingFeatures(FeatureCollection value) => settings.MeetingFeatures = value;

        public void SetMeetingCapabilities(MeetingCapabilities value) => settings.MeetingCapabilities = value;

        public void SetMediaArchitectureSettings(MediaArchitectureSettings value) => settings.MediaArchitectureSettings = value;

        public void SetAudioSystemSettings(AudioSystemSettings value) => settings.AudioSystemSettings = value;

        public void SetMediaFlowState(MediaFlowState value) => settings.MediaFlowState = value;

        public void SetMediaAttributes(MediaAttributes value) => settings.MediaAttributes = value;

        public void SetMediaDebugOptions(MediaDebugSettings value) => settings.MediaDebugSettings = value;

        public void SetVideoStreamLayoutSettings(VideoStreamLayoutSettings value) => settings.VideoStreamLayoutSettings = value;

        public void SetVideoFrameCacheFilterSettings(VideoFrameCacheFilterSettings value) => settings.VideoFrameCacheFilterSettings = value;

        /// <summary>
        ///  builds a <see cref="MediaSessionConnectSettings"/>
        /// </summary>
        /// <returns>The newly initialized <see cref="MediaSessionConnectSettings"/> object</returns>
        public MediaSessionConnectSettings Build()
        {
            return settings.DeepCopy();
        }

        /// <summary>
        /// All setters write into this single instance, so the last call for each section wins.
        /// </summary>
        private readonly MediaSessionConnectSettings settings = new MediaSessionConnectSettings();
    }
}
