/*
 * Carries the byte counts for one upload step and derives a whole-number percentage from them.
 */
using System;

namespace SeldaNix.VideoShare.Modules.Events
{
    public class FileUploadProgressEventArgs : EventArgs
    {
        public long BytesSent { get; private set; }
        public long BytesTotal { get; private set; }

        public int ProgressPercentage { get; private set; }

        public FileUploadProgressEventArgs(long sent, long total)
        {
            this.BytesSent = sent;
            this.BytesTotal = total;
            // Integer division truncates, so 1023 of 2048 bytes gives 102300 / 2048 = 49, and a
            // total of zero throws DivideByZeroException.
            this.ProgressPercentage = System.Convert.ToInt32((sent * 100) / total);
        }
    }

}
