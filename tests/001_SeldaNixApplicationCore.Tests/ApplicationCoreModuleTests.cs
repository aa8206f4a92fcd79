/*
 * Exercises the application core's React modules (file system, shortcut, system and active
 * session) and the application details builder by calling their script-facing methods directly and
 * inspecting what each Promise settled with. xUnit makes a new instance per test, so each test
 * gets its own temporary folder, created by the constructor and deleted by Dispose. Settled runs
 * one call and waits a bounded time for its promise, so a method that never resolves or rejects
 * fails the test instead of hanging it. Two private fakes stand in for the shortcut and session
 * managers: one records bindings and raises key presses on demand, the other exists only to be
 * refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Events;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.ApplicationCore.Modules;
using SeldaNix.ApplicationCore.Utilities;
using Xunit;

namespace SeldaNix.ApplicationCore.Tests
{
    /// <summary>
    /// Each test does the React host's part: create a module with a ReactContext, call its React
    /// methods with a promise, read what the promise got.
    /// </summary>
    public class ApplicationCoreModuleTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in the folder name keeps tests and runs from sharing files; the "N" format
        /// gives 32 hex digits with no hyphens.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "appcore-" + Guid.NewGuid().ToString("N"));

        public ApplicationCoreModuleTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            // Recursive, so the files and subfolders a test leaves behind go with the folder.
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The call may settle the promise at once or later. WhenAny returns when either the
        /// promise task ends or ten seconds pass, and it does not throw for a faulted task, so the
        /// IsSettled assert is what decides.
        /// </summary>
        private static async Task<Promise> Settled(Action<Promise> call)
        {
            var promise = new Promise();
            call(promise);
            await Task.WhenAny(promise.Task, Task.Delay(10000));
            Assert.True(promise.IsSettled, "The promise was not settled.");
            return promise;
        }

        [Fact]
        public void ApplicationDetailsFollowFromTheAppPathAndAreCopiedForTheManager()
        {
            // ApplicationManager builds its details this way when none are handed in; the manager
            // itself runs on a WPF Application and is not run here.
            string appPath = Path.Combine(root, "SeldaNix.exe");
            // From the path root/SeldaNix.exe the details are expected to derive the directory
            // (root), the file name with its extension, and the name without it.
            var details = new ApplicationDetailsBuilder()
                .SetAppId(42)
                .SetAppPath(appPath)
                .SetAppVersion(new Version(3, 1, 4, 1))
                .Build();

            Assert.Equal(42, details.AppId);
            Assert.Equal(root, details.AppDirectory);
            Assert.Equal("SeldaNix.exe", details.AppFileName);
            Assert.Equal("SeldaNix", details.AppName);
            Assert.Equal(new Version(3, 1, 4, 1), details.AppVersion);

            // Changing DataPath and AppVersion on the copy must leave the original untouched,
            // which shows DeepCopy gives a separate object; the original's DataPath stays empty
            // because the builder was never given one.
            var copy = details.DeepCopy();
            copy.DataPath = "elsewhere";
            copy.AppVersion = new Version(9, 9);
            Assert.Equal(string.Empty, details.DataPath);
            Assert.Equal(new Version(3, 1, 4, 1), details.AppVersion);
        }

        [Fact]
        public async Task FileSystemModuleWritesChecksAndDeletesFiles()
        {
            var module = new FileSystemManagerModule(new ReactContext());
            string dir = Path.Combine(root, "data");
            string text = Path.Combine(dir, "note.txt");
            string binary = Path.Combine(dir, "sub", "image.bin");

            // The lower-case name must still resolve to SpecialFolder.ApplicationData's path.
            var known = await Settled(p => module.getKnownFolderPath("applicationdata", p));
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), known.Value);

            Assert.True((bool)(await Settled(p => module.createDirectory(Path.Combine(dir, "sub"), p))).Value);
            // writeTextFile resolves with the path it wrote and accepts null options; the
            // non-ASCII é checks that the text reads back unchanged.
            Assert.Equal(text, (await Settled(p => module.writeTextFile(text, "héllo", null, p))).Value);
            // writeFile takes Base64 content, so the bytes 1, 2, 3 travel as "AQID" and must land
            // on disk byte for byte.
            await Settled(p => module.writeFile(binary, Convert.ToBase64String(new byte[] { 1, 2, 3 }), new FileWriteOptions(), p));

            Assert.Equal("héllo", File.ReadAllText(text));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(binary));
            Assert.True((bool)(await Settled(p => module.fileExists(text, p))).Value);
            // fileExists answers true for a directory as well as a file, and false once the
            // directory is gone, as the last assert shows.
            Assert.True((bool)(await Settled(p => module.fileExists(dir, p))).Value);

            // Without recursion only the top-level files go; with it the subfolders go too.
            await Settled(p => module.deleteDirectoryFiles(dir, false, p));
            Assert.False(File.Exists(text));
            Assert.True(File.Exists(binary));
            await Settled(p => module.deleteDirectoryFiles(dir, true, p));
            Assert.False(Directory.Exists(Path.Combine(dir, "sub")));

            Assert.True((bool)(await Settled(p => module.deleteDirectory(dir, p))).Value);
            Assert.False((bool)(await Settled(p => module.fileExists(dir, p))).Value);
        }

        [Fact]
        public async Task FileSystemModuleRejectsWithTheErrorCodeOfTheFailure()
        {
            var module = new FileSystemManagerModule(new ReactContext());
            string existing = Path.Combine(root, "kept.txt");
            File.WriteAllText(existing, "kept");

            // Each failure is awaited until settled: an empty path, a write onto an existing file
            // with DisallowOverwrite set, content with characters outside the Base64 alphabet, and
            // a folder name that matches no special folder.
            var emptyPath = await Settled(p => module.writeTextFile(string.Empty, "x", null, p));
            var overwrite = await Settled(p => module.writeTextFile(existing, "new", new FileWriteOptions { DisallowOverwrite = true }, p));
            var notBase64 = await Settled(p => module.writeFile(Path.Combine(root, "b.bin"), "not base64!", null, p));
            var unknownFolder = await Settled(p => module.getKnownFolderPath("NoSuchFolder", p));

            Assert.Equal("FileSystemInvalidPathException", emptyPath.Code);
            // The rejection carries the offending path in the error's Data under "filePath".
            Assert.Equal(string.Empty, emptyPath.Error.Data["filePath"]);
            Assert.Equal("FileSystemOverwriteException", overwrite.Code);
            // A refused overwrite must leave the old content in place.
            Assert.Equal("kept", File.ReadAllText(existing));
            Assert.Equal("FileSystemContentException", notBase64.Code);
            // For the unknown folder only the rejection is checked, not a code.
            Assert.True(unknownFolder.IsRejected);
        }

        [Fact]
        public async Task ShortcutModuleHandsParsedBindingsToTheManagerAndPressesToScript()
        {
            var manager = new RecordingShortcutManager();
            var context = new ReactContext();
            var emitted = new List<object[]>();
            context.JavaScriptModuleInvoked += (s, e) => emitted.Add(e.Arguments);
            var module = new ShortcutManagerModule(context, manager);
            // Called as the host would before the module is used; the key-press forwarding checked
            // below is observed after it.
            module.OnResume();

            // Three entries: a shortcut with two modifiers, a push binding, and a plain string
            // that is no object. Only two bindings reach the manager while the call still resolves
            // true, so the string is skipped rather than failing the call.
            var bindings = JArray.Parse(@"[
                { ""gestureType"": ""Shortcut"", ""commandKey"": 7, ""key"": ""S"", ""modifierKeys"": [""Control"", ""Shift""] },
                { ""gestureType"": ""Push"", ""commandKey"": 8, ""key"": ""Space"", ""duration"": 0, ""modifierKeys"": [""None""] },
                ""not an object"" ]");
            var result = await Settled(p => module.setInputBindings(bindings, p));

            Assert.True((bool)result.Value);
            // Key "S" and the modifier array must parse into the WPF Key and a combined
            // ModifierKeys flag value.
            Assert.Collection(manager.Added,
                s =>
                {
                    Assert.Equal(GestureType.Shortcut, s.GestureType);
                    Assert.Equal(7u, s.CommandKey);
                    Assert.Equal(System.Windows.Input.Key.S, s.Key);
                    Assert.Equal(System.Windows.Input.ModifierKeys.Control | System.Windows.Input.ModifierKeys.Shift, s.ModifierKeys);
                },
                s => Assert.Equal(GestureType.Push, s.GestureType));

            // Pressing through the fake raises KeyCombinationPressed; the module must emit exactly
            // one script event whose arguments are the event name and the very command object.
            var command = new ShortcutCommand { Key = new AppCommandKey(7), GestureType = GestureType.Shortcut };
            manager.Press(command);
            Assert.Equal(new object[] { "shortcutManagerOnKeyBindingInvoked", command }, Assert.Single(emitted));

            // A key name that does not parse rejects the call and adds none of its bindings.
            manager.Added.Clear();
            // F5 parses but NoSuchKey does not; since nothing at all was added, every entry is
            // parsed before any binding reaches the manager.
            var bad = await Settled(p => module.setInputBindings(JArray.Parse(
                @"[{ ""gestureType"": ""Push"", ""commandKey"": 9, ""key"": ""F5"", ""modifierKeys"": [""None""] },
                   { ""gestureType"": ""Push"", ""commandKey"": 10, ""key"": ""NoSuchKey"", ""modifierKeys"": [""None""] }]"), p));
            Assert.True(bad.IsRejected);
            Assert.Empty(manager.Added);

            // Modifier keys also read back in the text form the converter writes.
            await Settled(p => module.setInputBindings(JArray.Parse(
                @"[{ ""gestureType"": ""Shortcut"", ""commandKey"": 11, ""key"": ""S"", ""modifierKeys"": ""Control, Shift"" }]"), p));
            // Single holds because Added was cleared before the rejected call and that call added
            // nothing; the text form must give the same flags as the array form.
            Assert.Equal(System.Windows.Input.ModifierKeys.Control | System.Windows.Input.ModifierKeys.Shift, Assert.Single(manager.Added).ModifierKeys);
        }

        [Fact]
        public async Task SystemModuleAnswersMachineUserRuntimeAndEnvironment()
        {
            var module = new SystemManagerModule(new ReactContext());
            // A random name keeps the test away from any real variable of the process.
            string variable = "APPCORE_TEST_" + Guid.NewGuid().ToString("N");

            Assert.Equal(Environment.MachineName, (await Settled(p => module.getMachineName(p))).Value);
            Assert.Equal(Environment.UserName, (await Settled(p => module.getUserName(p))).Value);
            Assert.Equal(Environment.ProcessorCount, (await Settled(p => module.getProcessorCount(p))).Value);
            // Memory usage comes back as a boxed long.
            Assert.True((long)(await Settled(p => module.getMemoryUsage(p))).Value > 0);
            // CLR and OS versions come back as JSON text of a serialized Version; the OS answer
            // nests its Version object under "Version".
            var clr = JObject.Parse((string)(await Settled(p => module.getCLRVersion(p))).Value);
            Assert.Equal(Environment.Version.Major, (int)clr["Major"]);
            var os = JObject.Parse((string)(await Settled(p => module.getOSVersion(p))).Value);
            Assert.Equal(Environment.OSVersion.Version.Major, (int)os["Version"]["Major"]);
            // Only the shape is checked, a JSON array, since the entries differ from machine to
            // machine.
            Assert.IsType<JArray>(JToken.Parse((string)(await Settled(p => module.getDotNetVersions(p))).Value));

            Assert.True((bool)(await Settled(p => module.setEnvironmentVariable(variable, "on", p))).Value);
            Assert.Equal("on", (await Settled(p => module.getEnvironmentVariable(variable, p))).Value);
            // A name made only of a space is refused with false, not with a rejection.
            Assert.False((bool)(await Settled(p => module.setEnvironmentVariable(" ", "x", p))).Value);

            // The manager knows no command: script gets its empty answer.
            var command = await Settled(p => module.sendCommand("refresh", new JObject(), p));
            // An unknown command resolves with null rather than rejecting.
            Assert.True(command.IsResolved);
            Assert.Null(command.Value);
            module.Dispose();
        }

        [Fact]
        public void ActiveSessionModuleSetsAndClearsTheSession()
        {
            var manager = new ActiveSessionManager();
            var module = new ActiveSessionModule(new ReactContext(), manager);

            // These setters return nothing, so their effect is read from the manager itself.
            module.setUserId("u-1");
            module.setUserToken("secret");
            // The hyphenated lower-case name is expected to map to Cluster.EuStaging, and the text
            // to be parsed into ClusterUri.
            module.setCluster("eu-staging", "https://127.0.0.1/cluster");
            module.setMeetingDetails(JObject.Parse(@"{ ""meetingId"": ""m-1"", ""meetingGuid"": ""g"", ""leaderId"": ""l"", ""meetingToken"": ""t"", ""callGuid"": ""c"" }"));
            module.setUserFeatures(new JArray("a", "b"));

            Assert.True(manager.IsUserLoggedIn);
            Assert.Equal("u-1", manager.ActiveUser.Id);
            Assert.Equal("secret", manager.ActiveUser.Token);
            Assert.Equal(Cluster.EuStaging, manager.Cluster);
            Assert.Equal(new Uri("https://127.0.0.1/cluster"), manager.ClusterUri);
            Assert.True(manager.IsActiveMeeting);
            // The meeting JSON fields map to Id, Guid, LeaderId, Token and CallGuid in that order.
            Assert.Equal(new[] { "m-1", "g", "l", "t", "c" }, new[] { manager.ActiveMeeting.Id, manager.ActiveMeeting.Guid, manager.ActiveMeeting.LeaderId, manager.ActiveMeeting.Token, manager.ActiveMeeting.CallGuid });
            Assert.Equal(new[] { "a", "b" }, manager.UserFeatures);

            // A malformed uri still changes the cluster name but keeps the old uri.
            module.setCluster("Production", "not a uri");
            Assert.Equal(Cluster.Production, manager.Cluster);
            Assert.Equal(new Uri("https://127.0.0.1/cluster"), manager.ClusterUri);

            // After clearing, ActiveUser and ActiveMeeting stay non-null with a null Id, since the
            // asserts below read .Id without a null check.
            module.clearUserDetails();
            module.clearMeetingDetails();
            Assert.False(manager.IsUserLoggedIn);
            Assert.Null(manager.ActiveUser.Id);
            Assert.False(manager.IsActiveMeeting);
            Assert.Null(manager.ActiveMeeting.Id);
            // The module accepts only the concrete ActiveSessionManager; another implementation of
            // the interface throws at construction.
            Assert.Throws<ArgumentException>(() => new ActiveSessionModule(new ReactContext(), new OtherSessionManager()));
        }

        /// <summary>
        /// Records bindings instead of listening for keys; Press lets a test raise the pressed
        /// event whenever it needs to.
        /// </summary>
        private sealed class RecordingShortcutManager : IShortcutManager
        {
            public List<Shortcut> Added { get; } = new List<Shortcut>();

            public event EventHandler<ShortcutEventArgs> KeyCombinationPressed;

            public void AddBindings(params Shortcut[] shortcuts) => Added.AddRange(shortcuts);

            public void ClearBindings() => Added.Clear();

            public void Press(ShortcutCommand command) => KeyCombinationPressed?.Invoke(this, new ShortcutEventArgs(command));
        }

        /// <summary>
        /// Fixed empty answers; the class exists only to be refused by the module's constructor.
        /// </summary>
        private sealed class OtherSessionManager : IActiveSessionManager
        {
            public bool IsUserLoggedIn => false;
            public ActiveUser ActiveUser => null;
            public bool IsActiveMeeting => false;
            public ActiveMeeting ActiveMeeting => null;
            public Cluster Cluster => Cluster.Unspecified;
            public Uri ClusterUri => null;
            public string LogStreamingJWT => null;
            public string[] UserFeatures => null;
        }
    }
}
