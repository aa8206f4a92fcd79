// Stand-in for Squirrel.Windows: the update manager. Releases are listed in a RELEASES file
// ("SHA1 file-name size" per line, e.g. "3F2A... SeldaNix-1.4.0-full.nupkg 1024") in a folder or
// at an http URL. The install root holds one "app-<version>" folder per installed version; applying a
// release checks the downloaded package's size and SHA1 and unzips it into a new app-<version> folder.
// Restarting starts the program from the newest app-<version> folder.
// Only full packages are applied (delta packages are left out); shortcuts are plain text files.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Squirrel.Shell;

namespace Squirrel
{
    [Flags]
    public enum ShortcutLocation
    {
        StartMenu = 1,
        Desktop = 2,
        Startup = 4
    }

    public class ReleaseEntry
    {
        private static readonly Regex FileNamePattern =
            new Regex(@"^(?<name>.+?)-(?<version>\d+(\.\d+){1,3})(-(?<kind>full|delta))?\.nupkg$", RegexOptions.IgnoreCase);

        public ReleaseEntry(string sha1, string filename, long filesize)
        {
            var match = FileNamePattern.Match(filename ?? string.Empty);
            if (!match.Success)
            {
                throw new FormatException($"Not a release package name: {filename}");
            }

            SHA1 = sha1;
            Filename = filename;
            Filesize = filesize;
            PackageName = match.Groups["name"].Value;
            Version = Version.Parse(match.Groups["version"].Value);
            IsDelta = string.Equals(match.Groups["kind"].Value, "delta", StringComparison.OrdinalIgnoreCase);
        }

        internal ReleaseEntry(Version installedVersion)
        {
            Version = installedVersion;
        }

        public string SHA1 { get; }
        public string Filename { get; }
        public long Filesize { get; }
        public string PackageName { get; }
        public Version Version { get; }
        public bool IsDelta { get; }

        public static List<ReleaseEntry> ParseReleaseFile(string fileContents)
        {
            return (fileContents ?? string.Empty)
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("#"))
                .Select(line =>
                {
                    var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length != 3)
                    {
                        throw new FormatException($"Bad RELEASES line: {line}");
                    }
                    return new ReleaseEntry(parts[0], parts[1], long.Parse(parts[2]));
                })
                .ToList();
        }
    }

    public class UpdateInfo
    {
        public UpdateInfo(ReleaseEntry currentlyInstalledVersion, ReleaseEntry futureReleaseEntry, List<ReleaseEntry> releasesToApply)
        {
            CurrentlyInstalledVersion = currentlyInstalledVersion;
            FutureReleaseEntry = futureReleaseEntry;
            ReleasesToApply = releasesToApply;
        }

        public ReleaseEntry CurrentlyInstalledVersion { get; }
        public ReleaseEntry FutureReleaseEntry { get; }
        public List<ReleaseEntry> ReleasesToApply { get; }
    }

    public sealed class UpdateManager : IDisposable
    {
        private const string AppFolderPrefix = "app-";
        private readonly string urlOrPath;
        private readonly string rootDirectory;

        /// <param name="urlOrPath">Folder or http URL holding RELEASES and the packages.</param>
        /// <param name="applicationName">Application name (unused by the stand-in).</param>
        /// <param name="rootDirectory">Install root holding the app-&lt;version&gt; folders; by default the
        /// folder above the running application's folder.</param>
        public UpdateManager(string urlOrPath, string applicationName = null, string rootDirectory = null)
        {
            this.urlOrPath = urlOrPath;
            // Squirrel instead defaults the root to a folder named after the application under the
            // local application data folder.
            this.rootDirectory = string.IsNullOrEmpty(rootDirectory)
                ? Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar))
                : rootDirectory;
        }

        public string RootAppDirectory => rootDirectory;

        public async Task<UpdateInfo> CheckForUpdate(bool ignoreDeltaUpdates = false, Action<int> progress = null)
        {
            progress?.Invoke(0);
            var releases = ReleaseEntry.ParseReleaseFile(await ReadTextAsync("RELEASES").ConfigureAwait(false));
            var current = CurrentlyInstalledVersion();
            var latest = releases.Where(r => !r.IsDelta).OrderByDescending(r => r.Version).FirstOrDefault() ?? current;
            var toApply = new List<ReleaseEntry>();
            if (latest?.Filename != null && (current == null || latest.Version > current.Version))
            {
                toApply.Add(latest);
            }

            progress?.Invoke(100);
            return new UpdateInfo(current, latest, toApply);
        }

        public async Task DownloadReleases(IEnumerable<ReleaseEntry> releasesToDownload, Action<int> progress = null)
        {
            var releases = releasesToDownload.ToList();
            Directory.CreateDirectory(PackagesDirectory);
            for (var i = 0; i < releases.Count; i++)
            {
                var target = Path.Combine(PackagesDirectory, releases[i].Filename);
                await DownloadAsync(releases[i].Filename, target).ConfigureAwait(false);
                CheckPackage(releases[i], target);
                progress?.Invoke((i + 1) * 100 / releases.Count);
            }
        }

        /// <summary>
        /// Only the package is unpacked here; Squirrel also runs the new version's update hooks,
        /// updates shortcuts and removes old app folders.
        /// </summary>
        public Task<string> ApplyReleases(UpdateInfo updateInfo, Action<int> progress = null)
        {
            progress?.Invoke(0);
            var release = updateInfo.ReleasesToApply.OrderByDescending(r => r.Version).FirstOrDefault();
            if (release == null)
            {
                progress?.Invoke(100);
                return Task.FromResult(updateInfo.CurrentlyInstalledVersion == null ? null : AppDirectory(updateInfo.CurrentlyInstalledVersion.Version));
            }

            var package = Path.Combine(PackagesDirectory, release.Filename);
            CheckPackage(release, package);
            var target = AppDirectory(release.Version);
            if (Directory.Exists(target))
            {
                Directory.Delete(target, true);
            }

            // The whole archive is unpacked as it is, whereas Squirrel copies just the contents of
            // the package's lib folder into the app folder.
            ZipFile.ExtractToDirectory(package, target);
            progress?.Invoke(100);
            return Task.FromResult(target);
        }

        public Dictionary<ShortcutLocation, ShellLink> GetShortcutsForExecutable(string exeName, ShortcutLocation locations, string programArguments = null)
        {
            var result = new Dictionary<ShortcutLocation, ShellLink>();
            var current = CurrentlyInstalledVersion();
            if (current == null)
            {
                return result;
            }

            var appDirectory = AppDirectory(current.Version);
            foreach (ShortcutLocation location in Enum.GetValues(typeof(ShortcutLocation)))
            {
                if (locations.HasFlag(location))
                {
                    // Squirrel's shortcuts start Update.exe in the install root with an argument
                    // naming the program; these point straight at the program in the newest app
                    // folder.
                    result[location] = new ShellLink
                    {
                        Target = Path.Combine(appDirectory, exeName),
                        Arguments = programArguments,
                        WorkingDirectory = appDirectory,
                        Description = Path.GetFileNameWithoutExtension(exeName)
                    };
                }
            }
            return result;
        }

        /// <summary>
        /// Starts the application (or <paramref name="exeToStart"/>) from the newest app-&lt;version&gt;
        /// folder of the install root once this process has exited.
        /// </summary>
        public static Task RestartAppWhenExited(string exeToStart = null, string arguments = null)
        {
            // Squirrel hands the restart to Update.exe, which waits for this process to exit; here
            // a process exit handler starts the program directly.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Process.Start(NewestVersionOf(exeToStart), arguments ?? string.Empty);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Starts the application (or <paramref name="exeToStart"/>) from the newest app-&lt;version&gt;
        /// folder of the install root and exits this process.
        /// </summary>
        public static void RestartApp(string exeToStart = null, string arguments = null)
        {
            Process.Start(NewestVersionOf(exeToStart), arguments ?? string.Empty);
            Environment.Exit(0);
        }

        /// <summary>
        /// The program of that name in the newest app-&lt;version&gt; folder of the install root (the folder
        /// above the running application's folder); the running program where no such folder is.
        /// </summary>
        private static string NewestVersionOf(string exeToStart)
        {
            var exe = exeToStart ?? Assembly.GetEntryAssembly()?.Location;
            var installRoot = new UpdateManager(null);
            var newest = installRoot.CurrentlyInstalledVersion();
            return newest == null ? exe : Path.Combine(installRoot.AppDirectory(newest.Version), Path.GetFileName(exe));
        }

        /// <summary>
        /// Nothing is released here, whereas Squirrel's manager frees its update lock on dispose.
        /// </summary>
        public void Dispose()
        {
        }

        private string PackagesDirectory => Path.Combine(rootDirectory, "packages");

        private string AppDirectory(Version version) => Path.Combine(rootDirectory, AppFolderPrefix + version);

        /// <summary>
        /// The newest app folder counts as installed even when an older version is the one running;
        /// Squirrel reads the installed version from the running program's own app folder.
        /// </summary>
        private ReleaseEntry CurrentlyInstalledVersion()
        {
            if (!Directory.Exists(rootDirectory))
            {
                return null;
            }

            return Directory.GetDirectories(rootDirectory, AppFolderPrefix + "*")
                .Select(d => Version.TryParse(Path.GetFileName(d).Substring(AppFolderPrefix.Length), out var v) ? v : null)
                .Where(v => v != null)
                .OrderByDescending(v => v)
                .Select(v => new ReleaseEntry(v))
                .FirstOrDefault();
        }

        private bool IsWebSource => Uri.TryCreate(urlOrPath, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);

        private string SourceOf(string fileName) => IsWebSource ? urlOrPath.TrimEnd('/') + "/" + fileName : Path.Combine(urlOrPath, fileName);

        private async Task<string> ReadTextAsync(string fileName)
        {
            if (!IsWebSource)
            {
                return File.ReadAllText(SourceOf(fileName));
            }

            using (var client = new WebClient())
            {
                return await client.DownloadStringTaskAsync(SourceOf(fileName)).ConfigureAwait(false);
            }
        }

        private async Task DownloadAsync(string fileName, string target)
        {
            if (!IsWebSource)
            {
                File.Copy(SourceOf(fileName), target, true);
                return;
            }

            using (var client = new WebClient())
            {
                await client.DownloadFileTaskAsync(SourceOf(fileName), target).ConfigureAwait(false);
            }
        }

        private static void CheckPackage(ReleaseEntry release, string path)
        {
            var file = new FileInfo(path);
            if (!file.Exists || file.Length != release.Filesize)
            {
                throw new InvalidDataException($"Package {release.Filename} is missing or has the wrong size");
            }

            using (var sha1 = System.Security.Cryptography.SHA1.Create())
            using (var stream = file.OpenRead())
            {
                var hash = BitConverter.ToString(sha1.ComputeHash(stream)).Replace("-", string.Empty);
                if (!string.Equals(hash, release.SHA1, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidDataException($"Package {release.Filename} does not match its SHA1");
                }
            }
        }
    }
}
