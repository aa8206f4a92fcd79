/*
 * Starts the built installer executable from the test output folder as a child process, through
 * mono when the tests run on Mono. It then reads the log the installer writes beside itself. Each
 * test passes one command and checks the log for which commands ran, how many ran, in what order,
 * and the closing message. Order is checked by searching for each expected line only after the end
 * of the previous match.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace SeldaNix.AudioDriver.Installer.Tests
{
    /// <summary>
    /// Runs the installer program as a user does, beside the stand-in device tool, and reads its log.
    /// </summary>
    public class InstallerProgramTests
    {
        /// <summary>
        /// The remove and install lines as logged; the update case expects both, remove first.
        /// </summary>
        const string Remove = @"run command: devcon.exe remove Root\SeldaNixAudioShare";
        const string Install = @"run command: devcon.exe install ""SeldaNixAudioShare.inf"" Root\SeldaNixAudioShare";

        static string RunInstaller(string command)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var exe = Path.Combine(folder, "SeldaNix.AudioDriver.Installer.exe");
            var onMono = Type.GetType("Mono.Runtime") != null;
            // On Mono the exe path is quoted and passed to mono ahead of the command; elsewhere
            // the exe is started directly.
            var startInfo = new ProcessStartInfo(onMono ? "mono" : exe, (onMono ? $"\"{exe}\" " : "") + command)
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetTempPath()
            };
            using (var process = Process.Start(startInfo))
            {
                // The log is read only after the process exits; a run longer than a minute fails
                // the test.
                Assert.True(process.WaitForExit(60000));
            }
            return File.ReadAllText(Path.Combine(folder, "SeldaNix.AudioDriver.Installer.log"));
        }

        [Theory]
        [InlineData("install", new[] { Install }, "Driver installed")]
        [InlineData("remove", new[] { Remove }, "Driver removed")]
        [InlineData("update", new[] { Remove, Install }, "Driver updated")]
        public void CommandRunsTheDeviceToolWithTheInfAndHardwareIdInOrder(string command, string[] runs, string done)
        {
            var log = RunInstaller(command);

            var position = 0;
            foreach (var run in runs)
            {
                // Searching from position makes order matter: for update, Install must be found
                // after the end of Remove.
                var found = log.IndexOf(run, position, StringComparison.Ordinal);
                Assert.True(found >= 0, $"'{run}' missing after {position} in:\n{log}");
                position = found + run.Length;
            }
            // Splitting on the marker yields one more piece than there are markers, so this counts
            // run lines, two for update.
            Assert.Equal(runs.Length, log.Split(new[] { "run command:" }, StringSplitOptions.None).Length - 1);
            Assert.Contains(done, log);
            // The tool itself ran and its output is in the log.
            Assert.Contains("devcon.exe " + command.Replace("update", "install"), log);
        }

        [Fact]
        public void InstallSilentlyTrustsTheDriverCertificateByItsThumbprintBeforeInstalling()
        {
            var log = RunInstaller("installSilently");

            // The verify line must carry a 40-digit upper-case hex thumbprint; searching for the
            // add-store line from there and the install after it fixes the order verify, add,
            // install.
            var verify = Regex.Match(log, @"run command: certutil\.exe -verifystore TrustedPublisher [0-9A-F]{40}\r?\n");
            Assert.True(verify.Success, log);
            var add = log.IndexOf("run command: certutil.exe -addstore TrustedPublisher SeldaNixAudioShare.cer", verify.Index, StringComparison.Ordinal);
            Assert.True(add > 0, log);
            Assert.True(log.IndexOf(Install, add, StringComparison.Ordinal) > 0, log);
            Assert.Contains("Driver installed", log);
        }

        [Fact]
        public void UnknownCommandIsLoggedAndNothingRuns()
        {
            var log = RunInstaller("reinstall");

            // An unsupported command is logged with its name and no command runs.
            Assert.Contains("Unsupported command: reinstall, terminating...", log);
            Assert.DoesNotContain("run command:", log);
        }
    }
}
