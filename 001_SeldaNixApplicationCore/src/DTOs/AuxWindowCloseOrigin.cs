using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Which auxiliary window closed and what closed it, as sent to script.
    /// </summary>
    public class AuxWindowCloseOrigin
    {
        [JsonProperty(PropertyName = "reactComponentName")]
        public string ReactComponentName { get; set; }

        [JsonProperty(PropertyName = "closedOrigin")]
        public string ClosedOrigin { get; set; }
    }
}
