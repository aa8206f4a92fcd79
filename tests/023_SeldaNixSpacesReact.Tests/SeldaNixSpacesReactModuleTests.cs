/*
 * Checks the Spaces module's install and requirement answers through a React host. The current
 * directory is switched to an empty temp folder so the bridge file lookup can be controlled.
 */
using System;
using System.IO;
using ReactNative;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SeldaNix.Spaces.React.Tests
{
    public class SeldaNixSpacesReactModuleTests
    {
        private const string Module = "SeldaNixSpacesNativeComponent";

        [Fact]
        public void ReportsInstalledFromTheBridgeFileAndRequirementsFromTheBridge()
        {
            var host = new ReactInstanceManager(new[] { new SeldaNixSpacesReactPackage() });
            host.CreateReactContext();
            var bridge = typeof(EvrCLI.EvrEngineWrapper).Assembly.Location;
            var folder = Path.Combine(Path.GetTempPath(), "spaces-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var oldDirectory = Directory.GetCurrentDirectory();
            try
            {
                Directory.SetCurrentDirectory(folder);
                // With no EvrEngine.Bridge.dll in the current directory, the module reports not
                // installed.
                Assert.Equal(false, host.Invoke(Module, "isInstalled", new JArray()).Value);

                // The file only has to exist under that name; a copy of the assembly holding
                // EvrEngineWrapper serves.
                File.Copy(bridge, Path.Combine(folder, "EvrEngine.Bridge.dll"));
                Assert.Equal(true, host.Invoke(Module, "isInstalled", new JArray()).Value);

                // The minimum requirement follows whether the OS is 64-bit.
                Assert.Equal(Environment.Is64BitOperatingSystem, host.Invoke(Module, "MeetsSpacesMinimumRequirements", new JArray()).Value);
            }
            finally
            {
                // The working directory is process-wide, so it is restored before the folder is
                // deleted.
                Directory.SetCurrentDirectory(oldDirectory);
                Directory.Delete(folder, true);
            }
        }
    }
}
