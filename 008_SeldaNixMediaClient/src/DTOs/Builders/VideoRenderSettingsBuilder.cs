namespace SeldaNix.MediaClient.DTOs.Builders
{
    /// <summary>
    ///  Alows construction of a <see cref="SeldaNix.MediaClient.DTOs.VideoRenderSettings"/> 
    /// </summary>
    public sealed class VideoRenderSettingsBuilder
    {
        /// <summary>
        /// Sets Create Mode
        /// </summary>
        /// <param name="value">A <see cref="RenderCreateMode"/> cannot be null</param>
        public void SetCreateMode(RenderCreateMode value)
        {
            // The enum value is stored without validation. A cast integer outside the defined
            // members is kept as is.
            settings.CreateMode = value;
        }

        /// <inheritdoc cref="SetCreateMode"/>
        public VideoRenderSettingsBuilder WithCreateMode(RenderCreateMode value)
        {
            SetCreateMode(value);
            return this;
        }

        /// <summary>
        /// Sets Device Mode
        /// </summary>
        /// <param name="value">A <see cref="RenderDeviceMode"/> cannot be null</param>
        public void SetDeviceMode(RenderDeviceMode value)
        {
            // No check ties the device mode to the create or deliver-frame mode, so any
            // combination can be built.
            settings.DeviceMode = value;
        }

        /// <inheritdoc cref="SetDeviceMode"/>
        public VideoRenderSettingsBuilder WithDeviceMode(RenderDeviceMode value)
        {
            SetDeviceMode(value);
            return this;
        }

        /// <summary>
        /// Sets DeliverFrameMode
        /// </summary>
        /// <param name="value">A <see cref="DeliverFrameMode"/> cannot be null</param>
        public void SetDeliverFrameMode(DeliverFrameMode value)
        {
            // The value is stored unvalidated, like the other modes.
            settings.DeliverFrameMode = value;
        }

        /// <inheritdoc cref="SetDeliverFrameMode"/>
        public VideoRenderSettingsBuilder WithDeliverFrameMode(DeliverFrameMode value)
        {
            SetDeliverFrameMode(value);
            return this;
        }

        /// <summary>
        /// builds a <see cref="VideoRenderSettings"/>
        /// </summary>
        /// <returns>The newly initialized <see cref="VideoRenderSettings"/> object</returns>
        public VideoRenderSettings Build()
        {
            // A copy is returned so the builder can keep being changed and reused without
            // affecting settings already built.
            return settings.DeepCopy();
        }

        private readonly VideoRenderSettings settings = new VideoRenderSettings();
    }
}
