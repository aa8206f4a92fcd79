namespace SeldaNix.MediaClient.DTOs.Builders
{
    /// <summary>
    ///  Allows construction of <see cref="SeldaNix.MediaClient.DTOs.CrashHandlerSettings"/>
    /// </summary>
    public sealed class CrashHandlerSettingsBuilder
    {
        /// <summary>
        /// Sets whether or not to handle exceptions 
        /// </summary>
        /// <param name="value">A bool cannot be null</param>
        public void SetEnableExceptionHandling(bool value)
        {
            settings.EnableExceptionHandling = value;
        }

        /// <inheritdoc cref="SetEnableExceptionHandling"/>
        public CrashHandlerSettingsBuilder WithEnableExceptionHandling(bool value)
        {
            SetEnableExceptionHandling(value);
            return this;
        }

        /// <summary>
        /// Sets Crash Dump Settings
        /// </summary>
        /// <param name="value">A <see cref="CrashDumpSettings"/> cannot be null</param>
        public void SetCrashDumpSettings(CrashDumpSettings value)
        {
            // A null argument is replaced with a fresh default, so CrashDumpSettings is never null
            // after this call and the per-field setters below can write into it without a null
            // check. The argument is stored by reference, so later per-field setters change the
            // caller's instance too.
            settings.CrashDumpSettings = value ?? new CrashDumpSettings();
        }

        /// <inheritdoc cref="SetCrashDumpSettings"/>
        public CrashHandlerSettingsBuilder WithCrashDumpSettings(CrashDumpSettings value)
        {
            // Calling this after any of the crash dump field setters replaces the whole object and
            // discards those earlier values. For example, WithCrashDumpType followed by
            // WithCrashDumpSettings(null) leaves the type at its default.
            SetCrashDumpSettings(value);
            return this;
        }

        /// <summary>
        /// Sets whether or not to enable Crash Dump Generation
        /// </summary>
        /// <param name="value">A bool cannot be null</param>
        public void SetEnableCrashDumpGeneration(bool value)
        {
            // This writes into the current CrashDumpSettings instance, so its effect lasts only
            // until SetCrashDumpSettings is called again.
            settings.CrashDumpSettings.EnableCrashDumpGeneration = value;
        }

        /// <inheritdoc cref="SetEnableCrashDumpGeneration"/>
        public CrashHandlerSettingsBuilder WithEnableCrashDumpGeneration(bool value)
        {
            SetEnableCrashDumpGeneration(value);
            return this;
        }

        /// <summary>
        /// Sets the crash dump type (Full or Mini)
        /// </summary>
        /// <param name="value">A <see cref="CrashDumpType"/> cannot be null</param>
        public void SetCrashDumpType(CrashDumpType value)
        {
            settings.CrashDumpSettings.CrashDumpType = value;
        }

        /// <inheritdoc cref="SetCrashDumpType"/>
        public CrashHandlerSettingsBuilder WithCrashDumpType(CrashDumpType value)
        {
            SetCrashDumpType(value);
            return this;
        }

        /// <summary>
        /// Sets the location where crash dumps should be written
        /// </summary>
        /// <param name="value">A string cannot be null</param>
        public void SetCrashDumpOutputPath(string value)
        {
            // The path is stored without a null or format check.
            settings.CrashDumpSettings.CrashDumpOutputPath = value;
        }

        /// <inheritdoc cref="SetCrashDumpOutputPath"/>
        public CrashHandlerSettingsBuilder WithCrashDumpOutputPath(string value)
        {
            SetCrashDumpOutputPath(value);
            return this;
        }

        /// <summary>
        /// Sets whether reporting of crashes is enabled.
        /// This allows the end system to launch a crash report app.
        /// </summary>
        /// <param name="value">A bool cannot be null</param>
        public void SetEnableCrashReporting(bool value)
        {
            // This writes into the current CrashReporterSettings instance. A later
            // SetCrashReporterSettings call replaces it, and this flag is lost.
            settings.CrashReporterSettings.EnableCrashReporting = value;
        }

        /// <inheritdoc cref="SetEnableCrashReporting"/>
        public CrashHandlerSettingsBuilder WithEnableCrashReporting(bool value)
        {
            SetEnableCrashReporting(value);
            return this;
        }

        /// <summary>
        /// Sets the Crash Reporter Settings
        /// </summary>
        /// <param name="value">A <see cref="CrashReporterSettings"/> cannot be null</param>
        public void SetCrashReporterSettings(CrashReporterSettings value)
        {
            // Null is swapped for a new default instance, as with the crash dump settings, so the
            // reporter field setters always have an object to write to.
            settings.CrashReporterSettings = value ?? new CrashReporterSettings();
        }

        /// <inheritdoc cref="SetCrashReporterSettings"/>
        public CrashHandlerSettingsBuilder WithCrashReporterSettings(CrashReporterSettings value)
        {
            // Set the whole reporter settings before the individual reporter fields, or the
            // individual values are overwritten.
            SetCrashReporterSettings(value);
            return this;
        }

        /// <summary>
        /// Sets the Crash Reporter App Path
        /// </summary>
        /// <param name="value">A string cannot be null</param>
        public void SetCrashReporterAppPath(string value)
        {
            // The app path and file name are stored as two separate fields. No joining or
            // existence check happens here.
            settings.CrashReporterSettings.CrashReporterAppPath = value;
        }

        /// <inheritdoc cref="SetCrashReporterAppPath"/>
        public CrashHandlerSettingsBuilder WithCrashReporterAppPath(string value)
        {
            SetCrashReporterAppPath(value);
            return this;
        }

        /// <summary>
        /// Sets the Crash Reporter App File Name
        /// </summary>
        /// <param name="value">A string cannot be null</param>
        public void SetCrashReporterAppFileName(string value)
        {
            settings.CrashReporterSettings.CrashReporterAppFileName = value;
        }

        /// <inheritdoc cref="SetCrashReporterAppFileName"/>
        public CrashHandlerSettingsBuilder WithCrashReporterAppFileName(string value)
        {
            SetCrashReporterAppFileName(value);
            return this;
        }

        /// <summary>
        /// Sets the Crash Reporter Configuration
        /// </summary>
        /// <param name="value">A string cannot be null</param>
        public void SetCrashReporterConfiguration(string value)
        {
            // The configuration string is stored as given, without parsing.
            settings.CrashReporterSettings.CrashReporterConfiguration = value;
        }

        /// <inheritdoc cref="SetCrashReporterConfiguration"/>
        public CrashHandlerSettingsBuilder WithCrashReporterConfiguration(string value)
        {
            SetCrashReporterConfiguration(value);
            return this;
        }

        /// <summary>
        /// builds a <see cref="CrashHandlerSettings"/>
        /// </summary>
        /// <returns>The newly initialized <see cref="CrashHandlerSettings"/> object</returns>
        public CrashHandlerSettings Build()
        {
            // The copy is returned instead of the held instance, so setter calls made after Build
            // do not reach objects already handed out. The same builder can then produce several
            // results.
            return settings.DeepCopy();
        }

        /// <summary>
        /// This one instance collects every setter call over the builder's lifetime and is never
        /// replaced.
        /// </summary>
        private readonly CrashHandlerSettings settings = new CrashHandlerSettings();
    }
}
