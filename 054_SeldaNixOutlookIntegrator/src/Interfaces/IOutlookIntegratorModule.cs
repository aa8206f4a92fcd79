namespace SeldaNix.OutlookIntegrator.Interfaces
{
    /// <summary>
    /// The outlook integrator module interface.
    /// </summary>
    public interface IOutlookIntegratorModule
    {
        /// <summary>
        /// The outlook manager the module fetches meetings through.
        /// </summary>
        IOutlookManager OutlookManager { get; set; }
    }
}
