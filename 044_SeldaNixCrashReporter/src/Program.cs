namespace SeldaNix.CrashReporter
{
    /// <summary>
    /// The program the media engine starts after a crash, by the name the app's settings give it
    /// (CrashReporterAppFileName): "dump folder" "app secret".
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Uploads the newest minidump of the folder; 0 when the crash service took it.
        /// </summary>
        internal static int Main(string[] args)
        {
            return new CrashUploader().UploadMiniDump(args[0], args[1]) ? 0 : 1;
        }
    }
}
