namespace SeldaNix.Windows.Common.DTO
{
    /// <summary>
    /// One installed .NET Framework version.
    /// </summary>
    public sealed class DotNetVersion
    {
        /// <summary>
        /// The setup key it was read from, e.g. "v4\Full".
        /// </summary>
        public string Name { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// The release number of a 4.5 or later framework; zero for earlier ones.
        /// </summary>
        public int Release { get; set; }

        public int ServicePack { get; set; }
    }
}
