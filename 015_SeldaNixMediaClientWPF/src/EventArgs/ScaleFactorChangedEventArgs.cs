namespace SeldaNix.MediaClient.WPF.EventArgs
{
    /// <summary>
    /// Raised by a collaboration view when its zoom changes.
    /// </summary>
    public class ScaleFactorChangedEventArgs : System.EventArgs
    {
        public ScaleFactorChangedEventArgs(double scaleFactor)
        {
            ScaleFactor = scaleFactor;
        }

        /// <summary>
        /// Gets or sets the zoom, as a fraction (1.0 is no zoom).
        /// </summary>
        public double ScaleFactor { get; set; }
    }
}
