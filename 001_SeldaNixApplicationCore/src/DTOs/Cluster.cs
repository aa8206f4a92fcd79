namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Cluster types.
    /// </summary>
    public enum Cluster
    {
        Unspecified, // placeholder, deliberately zero value
        Production,
        Staging,
        Local,
        Custom,
        EuStaging
    }
}
