/*
 * Carries a JSON object as the payload of Spaces engine events.
 */
using Newtonsoft.Json.Linq;

namespace SeldaNix.Spaces.Common.Events
{
    public class SpacesEventArgs
    {
        public JObject Data { get; set; }
    }
}
