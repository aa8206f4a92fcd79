/*
 * Builds the JSON body of a Mixpanel track event: the event name at the top level, and a
 * properties object holding the caller's pairs plus the token and distinct_id. Token, id and name
 * are required, and a null or empty one throws ArgumentException. Null properties are allowed and
 * add nothing.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace SeldaNix.Telemetry.MixPanel
{
    public class MixPanelEvent
    {
        public JObject JsonEvent { get; }

        public MixPanelEvent(string appToken, string id, string name, IDictionary<string, string> properties)
        {
            if (string.IsNullOrEmpty(appToken))
            {
                throw new ArgumentException("Application token is required", nameof(appToken));
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("Event id is required", nameof(id));
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Event name is required", nameof(name));
            }

            var jsonData = new JObject();

            if (properties != null)
            {
                foreach (var property in properties)
                {
                    jsonData[property.Key] = property.Value;
                }
            }

            // Set after the caller's properties, so they replace any pair with the same key. For
            // token t, id u, name Join and properties {a:1}, the result is
            // {"event":"Join","properties":{"a":"1","token":"t","distinct_id":"u"}}.
            jsonData["token"] = appToken;
            jsonData["distinct_id"] = id;

            JsonEvent = new JObject
            {
                ["event"] = name,
                ["properties"] = jsonData
            };
        }

        public override string ToString()
        {
            return JsonEvent.ToString();
        }
    }
}
