namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// The React module over the system manager.
    /// </summary>
    public interface ISystemManagerModule
    {
        /// <summary>
        /// The system manager; it can be replaced only before the module is initialized.
        /// </summary>
        ISystemManager SystemManager { get; set; }
    }
}
