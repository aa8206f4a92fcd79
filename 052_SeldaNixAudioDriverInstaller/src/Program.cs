/*
 * Runs as a command-line installer that takes one command word, sends all console output to a log
 * file beside the executable, and then drives external tools to install, remove or update a
 * driver. Main picks the command. The install and remove helpers build argument strings from
 * SeldaNixAudioDriverHelper and pass them to Execute. Execute runs a hidden child process,
 * collects its output into a StringBuilder and returns the exit code. The silent install first
 * queries the TrustedPublisher store with a certificate utility and adds the root certificate only
 * when that query's output lacks a success phrase. Exceptions inside the try block are logged
 * rather than rethrown, and the finally block restores the caller's working directory.
 */
namespace SeldaNix.AudioDriver.Installer
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    using SeldaNix.AudioDriver.Utilities;

    using Process = System.Diagnostics.Process;

    /// <summary>
    /// The application entry point.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// The entry point.
        /// </summary>
        /// <param name="args">
        /// The arguments.
        /// </param>
        private static void Main(string[] args)
        {
            // The caller's working directory is saved so the finally block can restore it;
            // relative file names used later resolve against the executable's directory, which is
            // set next.
            var rootDirectory = Directory.GetCurrentDirectory();
            var currentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.SetCurrentDirectory(currentDirectory);
            
            try
            {
                // FileMode.Create truncates any log from a previous run, and AutoFlush writes each
                // line at once so the log keeps everything written before an exception.
                var stream = new StreamWriter(new FileStream(Path.Combine(currentDirectory, SeldaNixAudioDriverHelper.LogFileName), FileMode.Create)) { AutoFlush = true };
                Console.SetOut(stream);
                Console.SetError(stream);

                // This check runs after redirection, so even this message goes to the log file
                // rather than the console.
                if (args.Length == 0)
                {
                    Console.WriteLine("Not enough arguments, terminating....");
                    return;
                }

                Console.WriteLine($"AudioDriver Installer {Assembly.GetExecutingAssembly()} started.");
                Console.WriteLine("Current dir: " + currentDirectory);

                var command = args[0];

                // Commands are matched by exact, case-sensitive comparison, and arguments after
                // the first are ignored.
                if (command == "install")
                {
                    InstallDriver();
                }
                else if (command == "installSilently")
                {
                    // install root certificate. Need admin privileges.
                    AddCertificateToTrusted();
                    InstallDriver();
                }
                else if (command == "remove")
                {
                    RemoveDriver();
                }
                else if (command == "update")
                {
                    Console.WriteLine("Update is requested...");
                    // Update is remove followed by install; if removal throws on a failing exit
                    // code, install is skipped and the exception reaches the catch below.
                    RemoveDriver();
                    InstallDriver();
                    Console.WriteLine("Driver updated");
                }
                else
                {
                    Console.WriteLine("Unsupported command: " + command + ", terminating...");
                }
            }
            catch (Exception e)
            {
                // The exception is written to the log and not rethrown, so the process ends
                // normally whatever the outcome.
                Console.WriteLine($"Error occures: {e}");
            }
            finally
            {
                Console.WriteLine("Restore current dir: $" + rootDirectory);
                Directory.SetCurrentDirectory(rootDirectory);
            }
        }

        /// <summary>
        /// Install root certificate need a admin privileges
        /// for root certificate check CertUtil utility is used <see href="http://www.pinvoke.net/default.aspx/crypt32.certverifycertificatechainpolicy"/>
        /// </summary>
        private static void AddCertificateToTrusted()
        {
            Console.WriteLine("Check trusted store for the root certificate...");

            // The lookup is by thumbprint in the TrustedPublisher store; success is judged from
            // the text output by IsRootFound, not from the exit code.
            var options = $"-verifystore TrustedPublisher {SeldaNixAudioDriverHelper.RootThumbprint}";

            StringBuilder output = new StringBuilder();
            Execute(SeldaNixAudioDriverHelper.CertUtilityFileName, options, output);
            Console.WriteLine(output.ToString());

            if (IsRootFound(output.ToString()))
            {
                Console.WriteLine("The root certificate was found, installation skipped...");
                return;
            }

            Console.WriteLine("The root certificate was not found, installing...");

            // The certificate file is named without a directory, so it is resolved against the
            // working directory that Main set to the executable's folder.
            options = $"-addstore TrustedPublisher {SeldaNixAudioDriverHelper.RootCertFileName}";

            // Clearing the builder lets the second log block hold only the add command's output.
            output.Clear();
            Execute(SeldaNixAudioDriverHelper.CertUtilityFileName, options, output);
            Console.WriteLine(output.ToString());
            Console.WriteLine("The root certificate installed. Result was not verified!");
        }

        /// <summary>
        /// The install driver.
        /// </summary>
        private static void InstallDriver()
        {
            Console.WriteLine("Installation is requested...");

            // The INF path is quoted so a name with spaces stays one argument; DWID follows as the
            // device identifier argument.
            var options = $"install \"{SeldaNixAudioDriverHelper.InfFileName}\" {SeldaNixAudioDriverHelper.DWID}";

            StringBuilder output = new StringBuilder();
            var exitCode = Execute(SeldaNixAudioDriverHelper.InstallerFileName, options, output);
            Console.WriteLine(output.ToString());
            // devcon exits with 1 when a reboot is needed; any other non-zero code is a failure.
            if (exitCode != 0 && exitCode != 1)
            {
                throw new InvalidOperationException($"Driver installation failed with exit code {exitCode}");
            }

            Console.WriteLine("Driver installed");
        }

        /// <summary>
        /// The remove driver.
        /// </summary>
        private static void RemoveDriver()
        {
            Console.WriteLine("Uninstallation is requested...");

            var options = $"remove {SeldaNixAudioDriverHelper.DWID}";

            StringBuilder output = new StringBuilder();
            var exitCode = Execute(SeldaNixAudioDriverHelper.InstallerFileName, options, output);
            Console.WriteLine(output.ToString());
            // This uses the same rule as install: exit codes 0 and 1 pass, while any other code,
            // for example 2, throws and ends the run through Main's catch.
            if (exitCode != 0 && exitCode != 1)
            {
                throw new InvalidOperationException($"Driver removal failed with exit code {exitCode}");
            }

            Console.WriteLine("Driver removed");
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="executable">
        /// The executable.
        /// </param>
        /// <param name="arguments">
        /// The arguments.
        /// </param>
        /// <param name="log">
        /// The log.
        /// </param>
        /// <returns>
        /// The process's exit code.
        /// </returns>
        private static int Execute(string executable, string arguments, StringBuilder log)
        {
            Process process = new Process();
            // Redirecting standard output and standard error requires UseShellExecute to be false.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.FileName = executable;
            process.StartInfo.Arguments = arguments;
            process.StartInfo.Verb = "runas";

            log.AppendLine($"run command: {process.StartInfo.FileName} {process.StartInfo.Arguments}");
            process.Start();
            log.AppendLine("Standard output:");
            // Both streams are read to the end before WaitForExit, so the log holds each stream's
            // full text, output first and then error.
            log.AppendLine(process.StandardOutput.ReadToEnd());
            log.AppendLine("Error output:");
            log.AppendLine(process.StandardError.ReadToEnd());
            process.WaitForExit();
            return process.ExitCode;
        }

        /// <summary>
        /// The is root found.
        /// </summary>
        /// <param name="output">
        /// The output.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        private static bool IsRootFound(string output)
        {
            // This is a plain case-sensitive substring test. Any output without the phrase,
            // including an error message, counts as not found and leads to the add step.
            return output.Contains("Certificate is valid");
        }
    }
}
