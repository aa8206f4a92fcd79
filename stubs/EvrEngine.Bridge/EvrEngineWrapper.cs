// Stand-in for EvrEngine.Bridge, the Spaces engine's native bridge: plain. The Spaces loader finds it by
// name beside the program and asks it whether the machine can run the engine; the only requirement
// this stand-in checks is a 64-bit operating system.
using System;

namespace EvrCLI
{
    public static class EvrEngineWrapper
    {
        /// <summary>Whether the machine can run the engine; when not, <paramref name="reason"/> tells why.</summary>
        public static bool checkEngineMinRequirements(ref string reason)
        {
            if (!Environment.Is64BitOperatingSystem)
            {
                reason = "A 64-bit operating system is required.";
                return false;
            }

            reason = string.Empty;
            return true;
        }
    }
}
