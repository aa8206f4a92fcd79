namespace SeldaNix.MediaClient.DTOs.Builders
{
    /// <summary>
    /// A C# implementation of the BuilderPattern to initialize a <see cref="MediaClientSettings"/>
    /// </summary>
    public sealed class MediaClientSettingsBuilder
    {
        /// <summary>
        /// Sets the Settings for the MediaPlatform
        /// </summary>
        /// <param name="value">A cannot be null <see cref="MediaPlatformSettings"/> </param>
        public void SetMediaPlatformSettings(MediaPlatformSettings value)
        {
            // Unlike the other setters in this builder, this one has no null fallback, so a null
            // argument is stored as is.
            settings.MediaPlatformSettings = value;
        }
        /// <inheritdoc cref="SetMediaPlatformSettings"/>
        public MediaClientSettingsBuilder WithMediaPlatformSettings(MediaPlatformSettings value)
        {
            SetMediaPlatformSettings(value);
            return this;
        }
        /// <summary>
        /// Sets the Settings for the MediaFacade
        /// </summary>
        /// <param name="value">A cannot be null <see cref="MediaFacadeSettings"/> </param>
        public void SetMediaFacadeSettings(MediaFacadeSettings value)
        {
            // A null argument becomes a default MediaFacadeSettings, so the built settings always
            // carry a facade object.
            settings.MediaFacadeSettings = value ?? new MediaFacadeSettings();
        }
        /// <inheritdoc cref="SetMediaFacadeSettings"/>
        public MediaClientSettingsBuilder WithMediaFacadeSettings(MediaFacadeSettings value)
        {
            SetMediaFacadeSettings(value);
            return this;
        }
        /// <summary>
        /// Sets the Settings for the Media Config File
        /// </summary>
        /// <param name="value">A cannot be null <see cref="MediaConfigFileSettings"/></param>
        public void SetMediaConfigFileSettings(MediaConfigFileSettings value)
        {
            // A null argument becomes a default MediaConfigFileSettings instead of being stored.
            settings.MediaConfigFileSettings = value ?? new MediaConfigFileSettings();
        }
        /// <inheritdoc cref="SetMediaConfigFileSettings"/>
        public MediaClientSettingsBuilder WithMediaConfigFileSettings(MediaConfigFileSettings value)
        {
            SetMediaConfigFileSettings(value);
            return this;
        }
        /// <summary>
        /// Sets the Settings for the Media Log
        /// </summary>
        /// <param name="value">A cannot be null <see cref="MediaLogSettings"/></param>
        public void SetMediaLogSettings(MediaLogSettings value)
        {
            // A null argument becomes a default MediaLogSettings instead of being stored.
            settings.MediaLogSettings = value ?? new MediaLogSettings();
        }

        /// <summary>
        /// Sets the Settings for the Dolby Noise Reduction
        /// </summary>
        /// <param name="value">A cannot be null <see cref="DolbyNoiseReductionSettings"/></param>
        public void SetDolbyNoiseReductionSettings(DolbyNoiseReductionSettings value)
        {
            // A null argument becomes a default DolbyNoiseReductionSettings. This setter returns
            // void, so it cannot be chained.
            settings.DolbyNoiseReductionSettings = value ?? new DolbyNoiseReductionSettings();
        }

        /// <inheritdoc cref="SetMediaLogSettings"/>
        public MediaClientSettingsBuilder WithMediaLogSettings(MediaLogSettings value)
        {
            SetMediaLogSettings(value);
            return this;
        }
        /// <summary>
        /// Sets the Settings for the Crash Handler
        /// </summary>
        /// <param name="value">A cannot be null <see cref="CrashHandlerSettings"/></param>
        public void SetCrashHandlerSettings(CrashHandlerSettings value)
        {
            // The given object is stored by reference. A CrashHandlerSettingsBuilder result is
            // already a copy, but an instance built by hand stays shared with the caller until
            // Build copies it.
            settings.CrashHandlerSettings = value ?? new CrashHandlerSettings();
        }
        /// <inheritdoc cref="SetCrashHandlerSettings"/>
        public MediaClientSettingsBuilder WithCrashHandlerSettings(CrashHandlerSettings value)
        {
            SetCrashHandlerSettings(value);
            return this;
        }
        /// <summary>
        ///  builds a <see cref="MediaClientSettings"/>
        /// </summary>
        /// <returns>The newly initialized <see cref="MediaClientSettings"/> object</returns>
        public MediaClientSettings Build()
        {
            // Sub-settings passed in are held by reference until this point. Changes the caller
            // makes to them before Build therefore show up in the result.
            return settings.DeepCopy();
        }

        /// <summary>
        /// All setters write into this single instance, so the last call for each section wins.
        /// </summary>
        private readonly MediaClientSettings settings = new MediaClientSettings();
    }
}
