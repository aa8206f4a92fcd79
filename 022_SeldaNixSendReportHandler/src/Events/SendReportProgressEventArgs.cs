namespace SeldaNix.SendReportHandler.Events
{
    public class SendReportProgressEventArgs
    {
        /// <summary>
        /// Gets or sets generated report progress.
        /// </summary>
        public int Progress { get; set; }

        public SendReportProgressEventArgs()
        {
        }

        /// <summary>
        /// Progress is stored as given; no range is enforced here.
        /// </summary>
        public SendReportProgressEventArgs(int progress)
        {
            Progress = progress;
        }
    }
}
