using System;
using System.IO;
using System.Reflection;
using SeldaNix.Spaces.Common.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.Spaces.React.Loader
{
    /// <summary>
    /// A class used for loading the Spaces .NET.
    /// </summary>
    public static class SeldaNixSpacesLoader
    {
        /// <summary>Logger instance.</summary>
        private static readonly ILogger Logger = new LazyLogger("SeldaNixSpacesLoader");

        /// <summary>The Spaces .NET assembly.</summary>
        private const string SpacesAssemblyName = "SeldaNix.Spaces.Net, Culture=neutral, PublicKeyToken=null";

        /// <summary>The Spaces .NET assembly file name.</summary>
        private const string SpacesAssemblyFileName = "SeldaNix.Spaces.Net.dll";

        /// <summary>The EvrEngine.Bridge assembly name.</summary>
        private const string EvrEngineAssemblyName = "EvrEngine.Bridge";

        /// <summary>The EvrEngine.Bridge assembly file name.</summary>
        private const string EvrEngineAssemblyFileName = "EvrEngine.Bridge.dll";

        /// <summary>
        /// Determines whether or not Spaces is installed.
        /// </summary>
        /// <returns><see langword="true"/> if Spaces is installed; <see langword="false"/> otherwise.</returns>
        public static bool IsInstalled()
        {
            // The relative file name is resolved against the process's current directory, so the
            // result depends on where the app was started from.
            if (File.Exists(EvrEngineAssemblyFileName))
            {
                Logger.Info("Spaces is installed.");
                return true;
            }
            else
            {
                Logger.Info("Spaces is not installed.");
                return false;
            }
        }

        /// <summary>
        /// Loads the Spaces .NET assembly by name and creates its engine manager through
        /// reflection, without a compile-time reference. The result is null if the created type
        /// does not implement the interface.
        /// </summary>
        public static ISeldaNixSpacesEngineManager CreateEngineManager()
        {
            var spacesAssembly = Assembly.Load(SpacesAssemblyName);
            var engineManagerType = spacesAssembly.GetType("SeldaNix.Spaces.Net.Managers.SeldaNixSpacesEngineManager");
            return Activator.CreateInstance(engineManagerType) as ISeldaNixSpacesEngineManager;
        }

        /// <summary>
        /// Determines whether or not the users computer meets minimum requirements for SeldaNix Spaces.
        /// </summary>
        /// <returns><see langword="true"/> if the machine meets the minimum requirements for SeldaNix Spaces; <see langword="false"/> otherwise.</returns>
        public static bool MeetsSpacesMinimumRequirements()
        {
            // Each lookup returns at its first failure. A missing assembly or wrapper type reports
            // false, but a failed method lookup below reports true.
            Assembly spacesEngineAssembly = null;
            try
            {
                spacesEngineAssembly = Assembly.Load(EvrEngineAssemblyName);
            }
            catch
            {
                Logger.Info("Spaces is not installed, can't check minimum requirements.");
                return false;
            }

            Type evrEngineWrapperType = null;
            try
            {
                evrEngineWrapperType = spacesEngineAssembly.GetType("EvrCLI.EvrEngineWrapper", true);
            }
            catch
            {
                Logger.Info("Unable to locate EvrEngine wrapper to determine if spaces minimum specs are met.");
                return false;
            }

            MethodInfo methodInfo = null;
            try
            {
                methodInfo = evrEngineWrapperType.GetMethod("checkEngineMinRequirements");
                if (methodInfo == null)
                {
                    throw new MissingMethodException("EvrCLI.EvrEngineWrapper", "checkEngineMinRequirements");
                }
            }
            catch
            {
                Logger.Info("Unable to locate EvrEngine checkEngineMinRequirements method to determine if spaces minimum specs are met, assuming specs are met for the time being.");
                return true;
            }

            // One string slot, starting empty. If the method's parameter is by-reference, Invoke
            // copies the updated value back into this array, which is how the log below can show a
            // reason.
            object[] parameters = new object[1];
            parameters[0] = string.Empty;
            var minSpecsMet = (bool)methodInfo.Invoke(null, parameters);
            if (!minSpecsMet)
            {
                Logger.Info($"Spaces minimum requirements are not met: {parameters[0]}");
            }

            return minSpecsMet;
        }
    }
}
