namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// ClipboardCollaborationObject is single clipboard update which include upload status so that client can be aware about upload progress so 
    /// that he can then include current progress in UI and title table. RDC client on UI side properly computes update progress so that it can
    /// be shown to user with intuitive interface. eg : If there are four files which user want to upload to paire then when user select all four
    /// files, RDC creates one CollaborationObject which internally manage these clipboard info and this is acheived using SingleFileModel which
    /// internally manage clipboard file information. When refresh cycle generate the intervel then RDC SDK creates single ClipboardCollaborationObject
    /// which includes upload status for these four files so that user can have smooth experience by seeing upload progress. Not exposed out side colation
    /// layer.Notes- For rdc media ClipboardCollaborationObject(SendCollaborationObject) should always be preceded by clipboard 
    /// ClipboardCollaborationObject (NotifyCollaborationObject)
    /// 
    /// </summary>
    public class ClipboardCollaborationObject : CollaborationObject
    {
        /// <summary>
        /// Gets the upload status of files.
        /// </summary>
        public ClipboardUploadStatus UploadStatus { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClipboardCollaborationObject"/> class.
        /// </summary>
        /// <param name="uploadStatus"> Upload status of the clipboards.</param>
        public ClipboardCollaborationObject(ClipboardUploadStatus uploadStatus)
        {
            // The status is stored once and has no setter, so a later upload progress update needs
            // a new ClipboardCollaborationObject. The reference is stored as given: if
            // ClipboardUploadStatus is a class, a caller that keeps it can still change what this
            // object reports. Null is not rejected, so readers of UploadStatus must allow for it.
            UploadStatus = uploadStatus;
        }
    }

}
