// Stand-in for Squirrel.Windows: the hooks an installed app runs when the updater starts it with
// "--squirrel-updated <version>" after applying a release. Only the update hook is here.
using System;
using System.Linq;

namespace Squirrel
{
    public static class SquirrelAwareApp
    {
        public static void HandleEvents(Action<Version> onAppUpdate = null, string[] arguments = null)
        {
            var args = arguments ?? Environment.GetCommandLineArgs().Skip(1).ToArray();
            if (args.Length < 2 || args[0] != "--squirrel-updated" || !Version.TryParse(args[1], out var version))
            {
                return;
            }

            onAppUpdate?.Invoke(version);
            Environment.Exit(0);
        }
    }
}
