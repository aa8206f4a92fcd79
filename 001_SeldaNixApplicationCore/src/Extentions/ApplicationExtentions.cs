namespace SeldaNix.ApplicationCore.Extentions
{
    /// <summary>
    /// Extensions of the application types. ApplicationManager names this namespace and calls none of them yet.
    /// </summary>
    public static class ApplicationExtentions
    {
    }
}
