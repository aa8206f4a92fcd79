/*
 * Assembles FileUploadSettings through Set methods and chainable With methods that wrap them.
 * Every string setter turns null into string.Empty, and the retry setter forces a minimum of one.
 * All setters write to one private instance, and Build returns a deep copy of it. The builder can
 * therefore keep being changed and reused after Build without altering settings it has already
 * returned.
 */
using SeldaNix.SendReportHandler.DTOs;

namespace SeldaNix.SendReportHandler.DTOs
{
    /// <summary>
    /// Builder for FileUploadSettings.
    /// </summary>
    public sealed class FileUploadSettingsBuilder
    {
        /// <summary>
        /// Never exposed; only copies of it leave the builder, through Build.
        /// </summary>
        private readonly FileUploadSettings settings = new FileUploadSettings();

        public void SetBaseUri(string value)
        {
            settings.BaseUri = value ?? string.Empty;
        }

        /// <summary>
        /// Each With method only forwards to its Set method and returns this, allowing chains such
        /// as WithBaseUri(u).WithMaxRetries(3).Build().
        /// </summary>
        public FileUploadSettingsBuilder WithBaseUri(string value)
        {
            SetBaseUri(value);
            return this;
        }

        public void SetFilePath(string value)
        {
            settings.FilePath = value ?? string.Empty;
        }

        public FileUploadSettingsBuilder WithFilePath(string value)
        {
            SetFilePath(value);
            return this;
        }

        public void SetFileName(string value)
        {
            settings.FileName = value ?? string.Empty;
        }

        public FileUploadSettingsBuilder WithFileName(string value)
        {
            SetFileName(value);
            return this;
        }

        public void SetContentType(string value)
        {
            settings.ContentType = value ?? string.Empty;
        }

        public FileUploadSettingsBuilder WithContentType(string value)
        {
            SetContentType(value);
            return this;
        }

        public void SetCategory(string value)
        {
            settings.Category = value ?? string.Empty;
        }

        public FileUploadSettingsBuilder WithCategory(string value)
        {
            SetCategory(value);
            return this;
        }

        public void SetIdentity(string value)
        {
            settings.Identity = value ?? string.Empty;
        }

        public FileUploadSettingsBuilder WithIdentity(string value)
        {
            SetIdentity(value);
            return this;
        }

        public void SetTimeStamp(string value)
        {
            settings.TimeStamp = value ?? string.Empty;
        }

        public FileUploadSettingsBuilder WithTimeStamp(string value)
        {
            SetTimeStamp(value);
            return this;
        }

        public void SetMaxRetries(int value)
        {
            // Zero or negative values become 1: 0 gives 1, -3 gives 1, 5 stays 5. If this is never
            // called, MaxRetries stays 0 in the built settings.
            settings.MaxRetries = value > 0 ? value : 1;
        }

        public FileUploadSettingsBuilder WithMaxRetries(int value)
        {
            SetMaxRetries(value);
            return this;
        }

        public FileUploadSettings Build()
        {
            // Strings never set are still null here and become string.Empty in the copy.
            // UploadPath has no setter in this builder, so built settings always have it empty.
            return settings.DeepCopy();
        }
    }
}
