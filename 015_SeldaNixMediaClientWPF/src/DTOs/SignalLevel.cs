/*
 * Orders signal levels from Bad (zero) to Great (three), so numeric comparison follows quality.
 */
namespace SeldaNix.MediaClient.WPF.DTOs
{
    public enum SignalLevel
    {
        Bad,
        Medium,
        Good,
        Great
    }
}
