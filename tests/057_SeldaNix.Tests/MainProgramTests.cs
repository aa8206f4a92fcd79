/*
 * Checks parts of the main program that can run without WPF, one per test. These are the command
 * lines handed to protocol watchers, the theme dictionaries compiled into the assembly and the
 * version information behind the storage path. The others are first-run detection, restarting a
 * saved application, the helper programs and assemblies found by name, and the move of media
 * device preferences to the version 2 list. Tests that touch files write into fresh GUID-named
 * temp folders. Where WPF is absent, the pack URI scheme is registered by hand and spaces loading
 * is expected to stop at a WPF type. The restart test writes a shell script, so it needs a Unix
 * shell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using Newtonsoft.Json.Linq;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.AudioDriver.Utilities;
using SeldaNix.Bootstrapper;
using SeldaNix.Common.App.Config;
using SeldaNix.Common.UI.Interfaces;
using SeldaNix.DTOs;
using SeldaNix.Managers;
using SeldaNix.Managers.StorageMigrationActions;
using SeldaNix.Protocol.Events;
using SeldaNix.Protocol.Managers;
using SeldaNix.Protocol.Utilities;
using SeldaNix.Spaces.React.Loader;
using Xunit;

namespace SeldaNix.Tests
{
    public class MainProgramTests
    {
        [Fact]
        public void SecondInstanceCommandLineReachesTheProtocolHandlerManager()
        {
            var protocolHandlerManager = new ProtocolHandlerManager();
            var commandLineManager = new CommandLineManager();
            commandLineManager.AddWatcher(protocolHandlerManager);
            var received = new ManualResetEventSlim();
            string command = null;
            // The handler fires asynchronously from the test's point of view, so the test waits on
            // a reset event with a timeout rather than checking right after Process.
            protocolHandlerManager.CommandProtocolEvent += (s, e) => { command = e.Context.Contents; received.Set(); };

            // The first argument is the program path; the URI gets a security context added, and
            // showpreferences is expected as the command contents.
            commandLineManager.Process(new[] { "SeldaNix.exe", ProtocolUtilities.AddSecurityContext("seldador://command/showpreferences") });

            Assert.True(received.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal("showpreferences", command);

            // A removed watcher gets nothing more.
            received.Reset();
            commandLineManager.RemoveWatcher(protocolHandlerManager);
            // This call passes only the URI; no event within half a second shows the removed
            // watcher is no longer called.
            commandLineManager.Process(new[] { ProtocolUtilities.AddSecurityContext("seldador://command/showpreferences") });
            Assert.False(received.Wait(TimeSpan.FromMilliseconds(500)));
        }

        [Fact]
        public void EveryThemeDictionaryTheThemeManagerLoadsIsCompiledIntoTheProgram()
        {
            var compiled = new HashSet<string>();
            // The keys of SeldaNix.g.resources are the paths of the compiled resources, theme
            // dictionaries among them as .baml entries.
            using (var reader = new ResourceReader(typeof(EntryPoint).Assembly.GetManifestResourceStream("SeldaNix.g.resources")))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    compiled.Add((string)entry.Key);
                }
            }

            // WPF registers the pack scheme as it starts; Mono has no WPF.
            if (!UriParser.IsKnownScheme("pack"))
            {
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
            }

            IThemeResourceLocator[] locators = { new CommonResourceLocator(), new ThemeColorResourceLocator(), new ThemeFileResourceLocator(), new ThemeImageResourceLocator() };
            // Every theme, with and without the Vdi modifier, goes through all four locators;
            // Distinct drops URIs that several combinations share.
            var uris = (from theme in new[] { Theme.Default, Theme.Black, Theme.White }
                        from modifiers in new[] { new List<ThemeModifier>(), new List<ThemeModifier> { ThemeModifier.Vdi } }
                        from locator in locators
                        from uri in locator.GetThemeLocations(theme, modifiers)
                        select uri.OriginalString).Distinct().ToList();

            // A pack URI names the compiled dictionary by its path after "component/", in lower case, as .baml.
            Assert.Equal(7, uris.Count);
            foreach (var uri in uris)
            {
                // Takes the path after ;component/, so a part a/B.xaml must appear among the keys
                // as a/b.baml.
                var part = uri.Substring(uri.IndexOf(";component/", StringComparison.Ordinal) + ";component/".Length);
                Assert.Contains(Path.ChangeExtension(part, ".baml").ToLowerInvariant(), compiled);
            }
        }

        [Fact]
        public void TheProgramsVersionInformationNamesTheStorageFolderTheDetectorLooksIn()
        {
            // The detector looks under LocalAppData\<company>\<product>\<file version>; the app keeps
            // its storage under LocalAppData\CompanyName\ProductName\<product version>.
            var info = FileVersionInfo.GetVersionInfo(typeof(EntryPoint).Assembly.Location);
            Assert.Equal(ApplicationConstants.CompanyName, info.CompanyName);
            Assert.Equal(ApplicationConstants.ProductName, info.ProductName);
            // With file and product versions equal, the folder the detector builds from the file
            // version is the one the app writes under its product version.
            Assert.Equal(info.ProductVersion, info.FileVersion);
        }

        [Fact]
        public void FirstRunIsRecognisedFromTheInstallerArgument()
        {
            // Only the installer's --squirrel-firstrun argument marks a first run; the program
            // path alone does not.
            Assert.True(InstallUpdateManager.IsFirstRun(new[] { "SeldaNix.exe", "--squirrel-firstrun" }));
            Assert.False(InstallUpdateManager.IsFirstRun(new[] { "SeldaNix.exe" }));
        }

        [Fact]
        public void RestartStartsTheSavedApplicationWithItsArguments()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var output = Path.Combine(folder, "restarted.txt");
            // The script echoes its arguments into the output file, so the file shows what Restart
            // passed on.
            var script = Path.Combine(folder, "app.sh");
            // The program keeps running a little, as the app does: one that has exited counts as a failed restart.
            File.WriteAllText(script, $"#!/bin/sh\necho \"$@\" > '{output}'\nsleep 2\n");
            System.Diagnostics.Process.Start("chmod", $"+x \"{script}\"").WaitForExit();

            // Spaces around both the path and the arguments must not stop the script from starting
            // or change the argument it receives.
            ApplicationRestartHelper.Restart(new RestartParams { AppPath = "  " + script + " ", Arguments = " --restarted  " });

            // Polls up to 100 times at 50 ms, five seconds in all, then waits another 100 ms so
            // echo has finished writing.
            for (var i = 0; i < 100 && !File.Exists(output); i++)
            {
                Thread.Sleep(50);
            }
            Thread.Sleep(100);
            Assert.Equal("--restarted", File.ReadAllText(output).Trim());

            // A path with no file behind it throws FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => ApplicationRestartHelper.Restart(new RestartParams { AppPath = Path.Combine(folder, "missing") }));
        }

        [Fact]
        public void WhatTheAppStartsOrLoadsByNameLiesBesideIt()
        {
            // The media engine starts the crash reporter from the app's folder by the name in the settings
            // (CrashReporterAppFileName; the settings class needs WPF, which Mono lacks).
            Assert.True(File.Exists(SeldaNixAudioDriverHelper.GetProgramPath("SeldaNix.CrashReporter.exe")));
            // The installer and watcher names come from the helper's own constants, so a build
            // output under another name fails here.
            Assert.True(File.Exists(SeldaNixAudioDriverHelper.GetProgramPath(SeldaNixAudioDriverHelper.InstallerProgramFileName)));
            Assert.True(File.Exists(SeldaNixAudioDriverHelper.GetProgramPath(SeldaNixAudioDriverHelper.WatcherProgramFileName)));
            // The update check reads the version of the driver that ships beside the installer.
            Assert.NotNull(SeldaNixAudioDriverHelper.GetPackagedDriverVersion());
            // The spaces loader loads the engine's bridge by name.
            Assert.Equal(Environment.Is64BitOperatingSystem, SeldaNixSpacesLoader.MeetsSpacesMinimumRequirements());
            // ...and the spaces assembly, whose engine manager it creates; that is a WPF type, so under
            // Mono the creation stops at WPF, not at a missing assembly or type.
            var spaces = Record.Exception(() => SeldaNixSpacesLoader.CreateEngineManager());
            // The failure must name PresentationFramework, which shows the spaces assembly and its
            // type were found before WPF was needed.
            Assert.IsType<TypeLoadException>(spaces);
            Assert.Contains("PresentationFramework", spaces.Message);
        }

        [Fact]
        public void MediaDevicePreferencesMoveToTheVersion2List()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // The {col} part is literal text in the file name.
            var preferences = Path.Combine(folder, "reduxPersist{col}mediaDevicesPreferences.data");
            File.WriteAllText(preferences, new JObject
            {
                ["linkDeviceSetting"] = true,
                ["mediaPreferredCollection"] = new JArray
                {
                    new JObject { ["id"] = "mic1", ["name"] = "Mic", ["type"] = "audio_in", ["connectionType"] = "builtIn" },
                    new JObject { ["id"] = "cam1", ["name"] = "Cam", ["type"] = "video_in", ["connectionType"] = "usb", ["isBlacklisted"] = true },
                    new JObject
                    {
                        ["id"] = "head1", ["name"] = "Headset", ["type"] = "audio_in", ["connectionType"] = "usb", ["isJackAvailable"] = true,
                        ["pairedDevice"] = new JArray(new JObject { ["id"] = "head2", ["type"] = "audio_out" })
                    }
                }
            }.ToString());

            // Migrate reads the preferences file, writes mediaDevices.data with version 2 and a
            // vdoList of three entries, deletes the old file and returns true.
            Assert.True(MediaDevicesMigration1to2.Migrate(folder));

            var migrated = JObject.Parse(File.ReadAllText(Path.Combine(folder, "reduxPersist{col}mediaDevices.data")));
            Assert.Equal(2, (int)migrated["version"]);
            Assert.True((bool)migrated["linkDeviceSetting"]);
            var list = (JArray)migrated["vdoList"];
            Assert.Equal(3, list.Count);
            Assert.False(File.Exists(preferences));
            var text = migrated.ToString();
            // The paired device's id becomes pairedId, and priorities 40, 10 and 20 each appear,
            // without the assertions tying a value to a particular device.
            Assert.Contains("\"pairedId\": \"head2\"", text);
            Assert.Contains("\"priority\": 40", text);
            Assert.Contains("\"priority\": 10", text);
            Assert.Contains("\"priority\": 20", text);

            // Run again: the converted file marks the work as done.
            Assert.True(MediaDevicesMigration1to2.Migrate(folder));
        }
    }
}
