// Stand-in for Squirrel.Windows: a shell shortcut. Windows .lnk files are not written: Save writes
// the shortcut's fields as plain "Name=value" lines.
using System.IO;

namespace Squirrel.Shell
{
    public class ShellLink
    {
        public string Target { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
        public string Description { get; set; }

        public void Save(string linkFile)
        {
            File.WriteAllLines(linkFile, new[]
            {
                "Target=" + Target,
                "Arguments=" + Arguments,
                "WorkingDirectory=" + WorkingDirectory,
                "Description=" + Description
            });
        }
    }
}
