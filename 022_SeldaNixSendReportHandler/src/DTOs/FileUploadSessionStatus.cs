/*
 * Holds one upload session's result plus two get-only lists, created empty per instance, where
 * callers add entries for successful and failed uploads.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.SendReportHandler.DTOs
{
    /// <summary>
    /// File upload session status.
    /// </summary>
    public class FileUploadSessionStatus
    {
        public FileUploadResult Result { get; set; }

        /// <summary>
        /// Get-only, so callers add to this list in place; they cannot replace it or set it to
        /// null.
        /// </summary>
        public IList<string> SuccessfulUploads { get; } = new List<string>();

        public IList<string> FailedUploads { get; } = new List<string>();
    }
}
