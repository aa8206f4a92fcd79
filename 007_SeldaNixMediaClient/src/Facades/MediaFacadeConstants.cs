/*
 * Holds the facade type and source kind strings, both compile-time constants with the same value.
 */
namespace SeldaNix.MediaClient.Facades
{
    internal static class MediaFacadeConstants
    {
        public const string FacadeType = "FIBER";
        public const string SourceKind = "FIBER";
    }
}
