// Stand-in for the Windows Script Host shell object (COM, IWshRuntimeLibrary.WshShell). There is no
// Windows shell here: CreateShortcut hands back a plain object that holds the path it was given, and
// callers that cast it to the COM shortcut interface get null and leave the shortcut alone.
namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    public class WshShortcut
    {
        public WshShortcut(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }

        public string IconLocation { get; set; }
    }
}
