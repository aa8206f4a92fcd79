/*
 * Bundles the application, window, shortcut, system and file-system manager modules so consumers
 * obtain all five from one object.
 */
namespace SeldaNix.ApplicationCore.Interfaces
{
    public interface IApplicationCorePackage
    {
        IApplicationManagerModule ApplicationModule { get; }

        IWindowManagerModule WindowModule { get; }

        IShortcutManagerModule ShortcutManagerModule { get; }

        ISystemManagerModule SystemManagerModule { get; }

        IFileSystemManagerModule FileSystemManagerModule { get; }
    }
}
