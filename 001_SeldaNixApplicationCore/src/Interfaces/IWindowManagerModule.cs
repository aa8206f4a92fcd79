namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// The React module over a window manager.
    /// </summary>
    public interface IWindowManagerModule
    {
    }
}
