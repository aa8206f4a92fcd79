using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    // video composition mode
    public enum VideoCompositionMode
    {
        // indicates composition is turned off
        None = 0,

        // indicates composition of weather and the local person video
        WeatherPersonMode = 1
    }
}
