namespace SeldaNix.Detector.Detector
{
    /// <summary>
    /// Exit codes of the detector process.
    /// </summary>
    public enum DetectorServiceExitCode
    {
        /// <summary>
        /// The detector service decided not to run (another detector runs, or its arguments were refused).
        /// </summary>
        DetectorNotRun = 1
    }
}
