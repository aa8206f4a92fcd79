namespace SeldaNix.Telemetry.MixPanel
{
  using System;
  using System.Collections.Generic;
  using Newtonsoft.Json.Linq;

  /// <summary>
  /// Represents an event to track using mix panel
  /// </summary>
  public class MixPanelEvent
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MixPanelEvent"/> class.
    /// </summary>
    /// <param name="appToken">canonical token that is assigned to each application on MixPanel</param>
    /// <param name="id">unique identifier of the user with which this event is associated</param>
    /// <param name="name">human readable name for this event</param>
    /// <param name="properties">List of meta-data that can be associated with this event</param>
    public MixPanelEvent(string appToken, string id, string name, IDictionary<string, string> properties)
    {
      // Validate input
      if (string.IsNullOrEmpty(appToken))
      {
        throw new ArgumentException("Application token is required", "appToken");
      }

      if (string.IsNullOrEmpty(id))
      {
        throw new ArgumentException("Event id is required", "id");
      }

      if (string.IsNullOrEmpty(name))
      {
        throw new ArgumentException("Event name is required", "name");
      }

      // Create a json object out of the properties
      JObject properitesJsonObject = new JObject();
      // Null properties give an empty object. Caller keys are copied first, so the "token" and
      // "distinct_id" set below overwrite caller keys of the same name.
      if (properties != null)
      {
        foreach (var property in properties)
        {
          properitesJsonObject[property.Key] = property.Value;
        }
      }

      // Add mixpanel defined properties
      properitesJsonObject["token"] = appToken;
      properitesJsonObject["distinct_id"] = id;
      
      // Create a json object for the event
      this.JsonEvent = new JObject();
      // Resulting shape is {"event": name, "properties": {caller keys..., "token": appToken,
      // "distinct_id": id}}.
      this.JsonEvent["event"] = name;
      this.JsonEvent["properties"] = properitesJsonObject;
    }

    /// <summary>
    /// Json representation of our mix panel event
    /// newtonsoft.json library is used to read, create and manipulate json
    /// </summary>
    public JObject JsonEvent { get; }

    /// <summary>
    /// Converts the object to its string representation.
    /// </summary>
    /// <returns>String representation of the event</returns>
    public override string ToString()
    {
      return this.JsonEvent.ToString();
    }
  }
}
