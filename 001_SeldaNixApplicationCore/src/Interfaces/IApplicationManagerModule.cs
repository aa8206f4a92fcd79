namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// The React module over the application manager.
    /// </summary>
    public interface IApplicationManagerModule
    {
        /// <summary>
        /// The application manager; it can be replaced only before the module is initialized.
        /// </summary>
        IApplicationManager ApplicationManager { get; set; }
    }
}
