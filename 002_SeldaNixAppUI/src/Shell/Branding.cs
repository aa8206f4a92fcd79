namespace SeldaNix.AppUI.Shell
{
    /// <summary>
    /// Represents the Branding object
    /// </summary>
    public class Branding
    {
        /// <summary>
        /// Gets or sets custom logo data
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Byte Array")]
        public byte[] EnterpriseLogoData { get; set; }

        /// <summary>
        /// Gets or sets the custom logo path
        /// </summary>
        public string EnterpriseLogoUrl { get; set; }
    }
}
