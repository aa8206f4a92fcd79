using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace SeldaNix.Diagnostics.Utilities
{
    
    /// <summary>
    /// Provides a service that generates a DX Diagnostic report.
    /// </summary>
    public static class SystemDiagnostics
    {
        /// <summary>
        /// Generates a DX Diagnostic report.
        /// </summary>
        /// <param name="folderPath"> The destination directory to save the report.
        /// If the path is not absolute, it will be concatenated with the <see cref="Environment.CurrentDirectory"/> path.
        /// Note: If directory name could not be found, an exception will be thrown.</param>
        /// <param name="fileName"> The destination file name. </param> 
        /// <returns> The awaitable task </returns>
        /// <exception cref="DirectoryNotFoundException"> The destination directory does not exist. </exception>
        public static async Task GenerateDxDiagReportAsync(string folderPath, string fileName)
        {
            // Runs the blocking call on a pool thread so callers can await the wait of up to ten
            // seconds. DirectoryNotFoundException surfaces from the awaited task.
            await Task.Run(() => GenerateDxDiagReport(folderPath, fileName))
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Generates a DX Diagnostic report.
        /// </summary>
        /// <param name="folderPath"> The destination directory to save the report.
        /// If the path is not absolute, it will be concatenated with the <see cref="Environment.CurrentDirectory"/> path.
        /// Note: If directory name could not be found, an exception will be thrown.</param>
        /// <param name="fileName"> The destination file name. </param>
        /// <exception cref="DirectoryNotFoundException"> The destination directory does not exist. </exception> 
        public static void GenerateDxDiagReport(string folderPath, string fileName)
        {
            // A relative folderPath resolves against the process current directory, both here and
            // in GetFullPath below.
            var folder = new DirectoryInfo(folderPath);
            if (!folder.Exists)
            {
                throw new DirectoryNotFoundException("Directory not found!");
            }

            // If fileName is rooted, Path.Combine drops folderPath and the report is written to
            // fileName instead.
            var fullFilePathName = Path.GetFullPath(Path.Combine(folderPath, fileName));

            // /x asks DxDiag to save its report as XML to the quoted path, and no window is shown.
            var process = new Process
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    FileName = "DxDiag.exe",
                    CreateNoWindow = true,
                    Arguments = "/x \"" + fullFilePathName + "\""
                }
            };

            process.Start();

            const int msec = 10000; // 10 seconds
            // Returns after ten seconds even if DxDiag is still running. The process is left
            // running, and the report may not exist yet when this method returns.
            process.WaitForExit(msec);
        }
    }
}
