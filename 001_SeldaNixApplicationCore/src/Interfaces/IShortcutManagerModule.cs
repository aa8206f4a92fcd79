namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// The React module over the shortcut manager.
    /// </summary>
    public interface IShortcutManagerModule
    {
        /// <summary>
        /// The shortcut manager; it can be replaced only before the module is initialized.
        /// </summary>
        IShortcutManager ShortcutManager { get; set; }
    }
}
