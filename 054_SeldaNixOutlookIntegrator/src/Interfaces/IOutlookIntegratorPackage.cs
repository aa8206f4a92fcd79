namespace SeldaNix.OutlookIntegrator.Interfaces
{
    /// <summary>
    /// The outlook integrator package interface.
    /// </summary>
    public interface IOutlookIntegratorPackage
    {
        /// <summary>
        /// The outlook integrator module interface.
        /// </summary>
        IOutlookIntegratorModule OutlookModule { get; }
    }
}
