/*
 * Audio share error kinds; Json.NET writes them as numbers by default.
 */
namespace SeldaNix.MediaClient.DTOs
{
    public enum AudioContentShareErrorType
    {
        None = 0,
        Unknown = 1,
        Driver = 2,
        Capture = 3,
        Internal = 4
    }
}
