/*
 * Carries the parameters for uploading one file: base URI, upload path, local file path and name,
 * content type, category, identity, time stamp and retry limit. The copy constructor and DeepCopy
 * produce an independent instance, so a builder can hand out snapshots that later changes do not
 * affect.
 */
namespace SeldaNix.SendReportHandler.DTOs
{
    /// <summary>
    /// File upload settings.
    /// </summary>
    public sealed class FileUploadSettings
    {
        public string BaseUri { get; set; }

        public string FilePath { get; set; }

        public string FileName { get; set; }

        public string ContentType { get; set; }

        public string Category { get; set; }

        public string Identity { get; set; }

        public string TimeStamp { get; set; }

        public int MaxRetries { get; set; }

        public string UploadPath { get; set; }

        public FileUploadSettings()
        {
        }

        public FileUploadSettings(FileUploadSettings original)
        {
            // A null original leaves every property at its default: strings stay null and
            // MaxRetries stays zero, unlike a copy of a non-null original.
            if (original == null)
            {
                return;
            }

            // Each null string in the original becomes string.Empty here, so a copy of a non-null
            // original never holds null strings even if the source did.
            BaseUri = original.BaseUri != null ? string.Copy(original.BaseUri) : string.Empty;
            FilePath = original.FilePath != null ? string.Copy(original.FilePath) : string.Empty;
            FileName = original.FileName != null ? string.Copy(original.FileName) : string.Empty;
            ContentType = original.ContentType != null ? string.Copy(original.ContentType) : string.Empty;
            Category = original.Category != null ? string.Copy(original.Category) : string.Empty;
            Identity = original.Identity != null ? string.Copy(original.Identity) : string.Empty;
            TimeStamp = original.TimeStamp != null ? string.Copy(original.TimeStamp) : string.Empty;
            UploadPath = original.UploadPath != null ? string.Copy(original.UploadPath) : string.Empty;
            MaxRetries = original.MaxRetries;
        }

        /// <summary>
        /// Creates deeep copy of thiss object.
        /// </summary>
        /// <returns>Deep copy of the base object.</returns>
        public FileUploadSettings DeepCopy()
        {
            // Delegates to the copy constructor, so each call returns a new instance;
            // FileUploadSettingsBuilder.Build relies on this.
            return new FileUploadSettings(this);
        }
    }
}
