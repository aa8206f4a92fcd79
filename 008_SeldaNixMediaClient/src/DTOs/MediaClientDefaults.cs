/*
 * Constant defaults; const values are compiled directly into the code that uses them.
 */
namespace SeldaNix.MediaClient.DTOs
{
    public static class MediaClientDefaults
    {
        public const string UserAgent = "SeldaNix";
        public const string AppVersion = "1.0";
    }
}
