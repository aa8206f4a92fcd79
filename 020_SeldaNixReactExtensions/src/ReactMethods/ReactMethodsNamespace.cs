namespace SeldaNix.ReactExtensions.ReactMethods
{
    /// <summary>
    /// Holds the namespace that modules import; its callers use nothing from it.
    /// </summary>
    internal static class ReactMethodsNamespace
    {
    }
}
